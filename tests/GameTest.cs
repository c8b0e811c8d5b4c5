using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets its own saved-settings file, a fresh Common, normal time and a seeded Random.</summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Common.replayGame = false;
		Common.sound = false;
		Time.timeScale = 1;
		UnityEngine.Random.InitState(1);
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static GameObject O(string path) { return Host.Find(path); }
	protected static bool Active(string path) { return O(path).activeInHierarchy; }
	protected static T C<T>(string path) { return O(path).GetComponent<T>(); }
	protected static Vector3 At(string path) { return O(path).transform.localPosition; }

	/// <summary>Home, the 2 s that Play is refused, then Play.</summary>
	protected static void Play()
	{
		Host.Start("Home");
		Host.Wait(2);
		Host.Tap("btnPlay");
	}

	/// <summary>The active obstacles of one spawner.</summary>
	protected static GameObject[] Shown(string spawner)
	{
		return Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent == O(spawner).transform).ToArray();
	}

	protected static bool Running()
	{
		return C<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("run");
	}

	/// <summary>An item from LoadItem outside the runner's lane, Random seeded so it draws the type wanted.</summary>
	protected static void SpawnItem(int seed)
	{
		UnityEngine.Random.InitState(seed);
		C<LoadItem>("item").LoadItemPlay(Common.lane);
	}

	/// <summary>A seeded item, the runner swiped into its lane, and the frames until it is taken.</summary>
	protected static void Pickup(int seed)
	{
		SpawnItem(seed);
		SwipeTo(LaneOf(Shown("item").Single()));
		for (int i = 0; i < 200 && Shown("item").Length > 0; i++) Host.Wait(0.01);
	}

	/// <summary>The runner's lane nearest the object.</summary>
	protected static int LaneOf(GameObject o)
	{
		return Enumerable.Range(0, 4).OrderBy(l => System.Math.Abs(Scenes.laneY[l] - o.transform.localPosition.y)).First();
	}

	protected static void SwipeTo(int lane)
	{
		while (Common.lane != lane) Host.Swipe(Common.lane > lane);
	}

	/// <summary>Swipes the runner into a lane where nothing is on screen.</summary>
	protected static void Dodge()
	{
		int[] taken = new[] { "construction", "construction_2", "construction_3", "item" }.SelectMany(Shown).Select(LaneOf).ToArray();
		SwipeTo(Enumerable.Range(0, 4).First(l => l != Common.lane && !taken.Contains(l)));
	}
}
