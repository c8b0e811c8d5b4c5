/*
 * Exercises LoadConstruction, LoadConstruction_2, LoadConstruction_3 and LoadItem, with Random
 * reseeded just before a draw so the spawner picks a known type or lane. Shown lists a spawner's
 * active children, and LaneOf maps an object's y back to the nearest runner lane. Several tests
 * dodge first so a crash cannot end the run mid-check.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The spawners' draws and bookkeeping: items before 120, lane four, the lane an obstacle
/// records, LoadConstruction_3's list, which item ends, a pooled object sent again, and an item
/// retimed at 100.</summary>
public class SpawnerTests : GameTest
{
	[Fact]
	public void LoadConstructionBringsAnItemBeforeOneHundredTwenty()
	{
		Play();
		Common.score = 60;
		Host.Wait(1.05);
		Dodge();
		Host.Wait(1.4);
		// At score 60 this reseed decides the next draw, and it must bring an item.
		UnityEngine.Random.InitState(2);
		Host.Wait(0.6);
		Assert.Single(Shown("item"));
	}

	[Fact]
	public void ItemsCanComeInLaneFour()
	{
		Play();
		// Both item spawners are reseeded with 0, and each must then place its item at y -2.63.
		UnityEngine.Random.InitState(0);
		C<LoadItem>("item").LoadItemPlay(1);
		UnityEngine.Random.InitState(0);
		C<LoadItem>("item").LoadItemPlay_2(1, 2);
		Assert.All(Shown("item"), o => Assert.Equal(-2.63f, o.transform.localPosition.y));
	}

	[Fact]
	public void ObstaclesAndItemsRecordTheirOwnLaneSoAJumpKeepsThatLaneSolid()
	{
		Play();
		Host.Wait(1.05);
		GameObject second = Shown("construction_2").Single();
		// Each obstacle and the item must record the lane their y is nearest to. That is why a
		// jump in the second obstacle's lane leaves its collider on.
		C<LoadConstruction_3>("construction_3").LoadOpstruction(Common.lane, LaneOf(second));
		C<LoadItem>("item").LoadItemPlay(Common.lane);
		Assert.All(new[] { second, Shown("construction_3").Single(), Shown("item").Single() },
			o => Assert.Equal(LaneOf(o), o.GetComponent<Construction>().Lane));
		SwipeTo(LaneOf(second));
		Host.Wait(0.2);
		Host.Tap();
		Assert.True(second.collider2D.enabled);
	}

	[Fact]
	public void LoadConstructionThreeTracksItsObstacleAndEndsIt()
	{
		// stderr is captured to show that ending the third obstacle, which also removes it from
		// Common.saveTypeOb2, writes no error.
		StringWriter errors = new StringWriter();
		TextWriter stderr = System.Console.Error;
		System.Console.SetError(errors);
		try
		{
			Play();
			Host.Wait(1.05);
			C<LoadConstruction_3>("construction_3").LoadOpstruction(Common.lane, LaneOf(Shown("construction_2").Single()));
			GameObject third = Shown("construction_3").Single();
			Assert.Contains(third, Common.saveTypeOb2);
			Dodge();
			Host.Wait(2);
			Assert.False(third.activeSelf);
			Assert.DoesNotContain(third, Common.saveTypeOb2);
			Assert.Equal("", errors.ToString());
		}
		finally
		{
			System.Console.SetError(stderr);
		}
	}

	[Fact]
	public void AnItemsEndHidesThatItemNotTheNewest()
	{
		Play();
		SpawnItem(3);
		Host.Wait(0.5);
		// The speed item is sent first and the car 0.5 s later. 1.6 s on, the first item's end
		// must hide item/speed only.
		SpawnItem(7);
		Host.Wait(1.6);
		Assert.False(Active("item/speed"));
		Assert.True(Active("item/xeDua"));
	}

	[Fact]
	public void APooledObjectSentAgainWhileMovingEndsOnlyWithItsNewTween()
	{
		Play();
		GameObject obstacle = null;
		// The same pooled construction_2 object is sent twice, 0.5 s apart. 2.55 s after the first
		// send it must still be active, so only the second tween may end it, and arrSaveType holds
		// one entry.
		for (int i = 0; i < 2; i++)
		{
			SpawnItem(7);
			UnityEngine.Random.InitState(7);
			C<LoadConstruction_2>("construction_2").LoadOpstruction(Common.lane);
			obstacle = obstacle ?? Shown("construction_2").Single();
			Host.Wait(0.5);
		}
		Host.Wait(1.55);
		Assert.True(obstacle.activeSelf && Active("item/xeDua"));
		Assert.Single(C<LoadItem>("item").arrSaveType);
	}

	[Fact]
	public void AnItemRetimedAtAHundredEndsOnceAfterAPauseAndResume()
	{
		Play();
		SpawnItem(3);
		Host.Wait(0.1);
		// Crossing 100 while the speed item moves retimes it. The pause and resume must not end it
		// twice: the car sent later must still show 0.45 s on.
		Common.score = 100;
		Host.Wait(0.05);
		C<LoadItem>("item").Pause();
		C<LoadItem>("item").Resume();
		Host.Wait(1.45);
		Assert.False(Active("item/speed"));
		SpawnItem(7);
		Host.Wait(0.45);
		Assert.True(Active("item/xeDua"));
	}
}
