/*
 * Checks the guards the job tests rely on. Play is refused for two seconds and swipes before a run
 * do nothing. Home is refused while a run plays. A lower score leaves the saved best alone. The
 * speed boost and car pickup are checked from a score of 100 and during a car.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void PlayIsRefusedInTheFirstTwoSecondsAndSwipesBeforePlayDoNothing()
	{
		Host.Start("Home");
		Host.Wait(1.5);
		Host.Tap("btnPlay");
		Host.Swipe(false);
		Assert.False(Common.playGame);
		Assert.Equal(1, Common.lane);
		Host.Wait(0.5);
		Host.Tap("btnPlay");
		Assert.True(Common.playGame);
	}

	[Fact]
	public void HomeIsRefusedWhileARunPlays()
	{
		Play();
		O("pause").SetActive(true);
		Host.Tap("btnHome");
		Host.Wait(0.1);
		Assert.True(Common.playGame && Active("btnPause"));
	}

	[Fact]
	public void TheBestScoreIsSavedOnlyWhenHigher()
	{
		PlayerPrefs.SetInt("hasScoreMonkeyRun", 500);
		Play();
		Host.Wait(2.3);
		Assert.True(Common.die);
		Assert.Equal(500, PlayerPrefs.GetInt("hasScoreMonkeyRun"));
	}

	[Fact]
	public void ASpeedBoostFromAHundredIsOneAndFallsBackToTheFasterRoad()
	{
		Play();
		Common.score = 100;
		Pickup(3);
		Assert.Equal(1f, C<UV_Scrolling>("planeRoad").scrollSpeed);
		Host.Wait(3);
		Assert.Equal(0.7f, C<UV_Scrolling>("planeRoad").scrollSpeed);
	}

	[Fact]
	public void ACarPickupWhileInACarRestartsTheCar()
	{
		Play();
		Pickup(7);
		Host.Wait(1.5);
		Pickup(0);
		Assert.False(Active("carXeCanhSat"));
		Host.Wait(4.5);
		Assert.True(Active("carXeDua"));
		Assert.False(Active("Player"));
	}
}
