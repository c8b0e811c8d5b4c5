// The engine's part for the game's three scenes: each builder makes the objects and components
// that the scene files would hold, and wires the scripts' public fields to the objects of the same
// name. Art is blank and audio clips are named placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>The runner's y in each of the four lanes.</summary>
	public static readonly float[] laneY = { 0.6f, -0.5f, -1.65f, -2.84f };

	public static void Register()
	{
		Engine.Scenes["Home"] = () => Build("Home", Home);
		Engine.Scenes["GameOver"] = () => Build("GameOver", GameOver);
		Engine.Scenes["Help"] = () => Build("Help", Help);
	}

	static void Build(string name, Action builder)
	{
		Console.WriteLine("Loaded scene " + name);
		Add("Main Camera", null, 0, 0, -10, typeof(Camera), typeof(MainCamera)).tag = "MainCamera";
		builder();
		Wire();
	}

	static void Home()
	{
		Add("GameManager", null, 0, 0, 0, typeof(Default), typeof(FixFps));
		GameObject environment = Add("environment", null, 0, 0, 0, typeof(ScaleScreen));
		environment.tag = "environment";
		GameObject road = Add("planeRoad", environment, 0, -1.2f, 0, typeof(Renderer), typeof(UV_Scrolling));
		road.GetComponent<UV_Scrolling>().isRoad = true;
		road.GetComponent<UV_Scrolling>().scrollSpeed = 0.5f;
		Add("planeCityOne", environment, 0, 1.6f, 1, typeof(Renderer), typeof(UV_Scrolling));
		Add("planeCityTwo", environment, 0, 2.2f, 2, typeof(Renderer), typeof(UV_Scrolling));
		GameObject player = Box(Add("Player", environment, -4, laneY[1], -3, typeof(Player), typeof(Animator), typeof(Rigidbody2D)), 0.5f, 0.5f);
		player.tag = "Player";
		player.AddComponent<AudioSource>();
		player.AddComponent<Collision>().objRoad = road;
		Add("shadown", player, 0, -0.3f, 0, typeof(Renderer));
		Add("baodong", player, 0, 0.6f, 0, typeof(Renderer)).SetActive(false);
		string[] cops = { "copOne", "copTwo", "copThree", "copFour" };
		for (int i = 0; i < 4; i++) Add(cops[i], environment, -7, laneY[i], -3, typeof(Cop), typeof(Animator));
		GameObject one = Construction("construction", environment, typeof(LoadConstruction));
		GameObject two = Construction("construction_2", environment, typeof(LoadConstruction_2));
		GameObject three = Construction("construction_3", environment, typeof(LoadConstruction_3));
		one.GetComponent<LoadConstruction>().loadTwo = two;
		two.GetComponent<LoadConstruction_2>().loadThree = three;
		GameObject cars = Add("item", environment, 0, 0, 0, typeof(LoadItem));
		Pickup("speed", "speed", cars);
		GameObject xeDua = Pickup("xeDua", "xedua", cars);
		GameObject xeCanhSat = Pickup("xeCanhSat", "police", cars);
		GameObject carXeDua = Car("carXeDua", environment), carXeCanhSat = Car("carXeCanhSat", environment);
		foreach (Item item in new[] { xeDua, xeCanhSat }.Select(o => o.AddComponent<Item>()))
		{
			item.xeDua = carXeDua;
			item.xeCanhSat = carXeCanhSat;
		}
		xeDua.GetComponent<Item>().typeXeDua = true;
		xeCanhSat.GetComponent<Item>().typeXeCanhSat = true;
		Add("no", environment, 0, 0, -2, typeof(DelayedDeactivator), typeof(tk2dSpriteAnimator)).SetActive(false);

		Add("animIconMafia", null, 0, 1.6f, -2, typeof(AnimIconMafia));
		Add("animTitleRun", null, -1.5f, 1.2f, -2, typeof(AnimTitleRun), typeof(Renderer));
		Add("animTitleMafia", null, 0, 0.52f, -2, typeof(TitleMafia));
		Box(Add("btnPlay", null, 0, 2.4f, -4, typeof(AnimButtonPlay)), 1.4f, 0.6f);
		Box(Add("btnShareFacebook", Add("btnIconFB", null, -4.6f, 2.8f, -4, typeof(ControlButton)), 0, 0, 0), 0.7f, 0.7f);
		Box(Add("btnSound", Add("btnIconSound", null, -3.6f, 2.8f, -4, typeof(ControlButton)), 0, 0, 0, typeof(tk2dSprite)), 0.7f, 0.7f);
		Box(Add("help", null, 4.6f, 2.8f, -4, typeof(ControlButton)), 0.7f, 0.7f);
		GameObject table = Add("tableHighScore", null, 3, 1.6f, -2, typeof(TableBestRun));
		Add("textHighScore", table, 0, 0, 0, typeof(tk2dTextMesh), typeof(TextScore)).GetComponent<TextScore>().highScore = true;
		Add("textScore", null, 3.5f, 2.8f, -2, typeof(tk2dTextMesh), typeof(TextScore)).SetActive(false);
		Box(Add("btnPause", null, 5.3f, 2.8f, -4), 0.6f, 0.6f).SetActive(false);
		GameObject pause = Add("pause", null, 0, 0, -5, typeof(Pause));
		Box(Add("btnResume", pause, -3, 1.6f, 0), 0.7f, 0.7f);
		Box(Add("btnHome", pause, -1, 1.6f, 0), 0.7f, 0.7f);
		Box(Add("btnPauseSound", pause, 1, 1.6f, 0, typeof(tk2dSprite)), 0.7f, 0.7f);
		Box(Add("btnVibrate", pause, 3, 1.6f, 0, typeof(tk2dSprite)), 0.7f, 0.7f);
		pause.SetActive(false);
		Add("dialogConnection", null, 0, 0, -6, typeof(Renderer)).SetActive(false);
		Add("TouchPlay", null, 0, 0, 0, typeof(TouchPlay), typeof(AudioSource));
		Add("EasyTouch", null, 0, 0, 0, typeof(EasyTouch));
	}

	static void GameOver()
	{
		Add("TouchGameOver", null, 0, 0, 0, typeof(TouchGameOver), typeof(AudioSource));
		Box(Add("rePlay", null, -1.5f, -1, -4), 1.2f, 0.8f);
		Box(Add("home", null, 1.5f, -1, -4), 1.2f, 0.8f);
		Add("textScoreGameOver", null, 0, 1, -2, typeof(tk2dTextMesh), typeof(TextScoreGameOver));
	}

	static void Help()
	{
		Add("TouchHelp", null, 0, 0, 0, typeof(TouchHelp), typeof(AudioSource));
		Box(Add("rePlay", null, 0, -2.4f, -4), 1.2f, 0.8f);
	}

	static GameObject Add(string name, GameObject parent, float x, float y, float z, params Type[] components)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		foreach (Type type in components) o.AddComponent(type);
		return o;
	}

	static GameObject Box(GameObject o, float width, float height)
	{
		o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return o;
	}

	/// <summary>A spawner with its own six inactive barriers.</summary>
	static GameObject Construction(string name, GameObject environment, Type spawner)
	{
		GameObject o = Add(name, environment, 0, 0, 0, spawner);
		foreach (string barrier in new[] { "barier", "barier_1", "barier_stone", "barier_chanduong", "barier_cong", "barier_lopxe" })
			Pickup(barrier, "construction", o);
		return o;
	}

	static GameObject Pickup(string name, string tag, GameObject parent)
	{
		GameObject o = Box(Add(name, parent, 6.3f, 0, -2, typeof(Construction), typeof(Renderer)), 0.5f, 0.5f);
		o.tag = tag;
		o.SetActive(false);
		return o;
	}

	static GameObject Car(string name, GameObject environment)
	{
		GameObject car = Add(name, environment, -2.21f, laneY[1], -3, typeof(Xedua), typeof(Animator));
		GameObject body = Box(Add("body", car, 0, 0, 0), 0.5f, 0.8f);
		body.AddComponent<CollisionXeDuaBody>().xe = car;
		car.SetActive(false);
		return car;
	}

	/// <summary>Fills each script's unset public GameObject fields with the object of the same name
	/// (its own children first), and its AudioClip fields with a named placeholder.</summary>
	static void Wire()
	{
		foreach (MonoBehaviour script in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(script) != null) continue;
				if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip(field.Name));
				if (field.FieldType != typeof(GameObject)) continue;
				Func<GameObject, bool> named = o => string.Equals(o.name, field.Name, StringComparison.OrdinalIgnoreCase);
				field.SetValue(script, Engine.Objects.FirstOrDefault(o => named(o) && o.transform.parent == script.transform) ?? Engine.Objects.FirstOrDefault(named));
			}
	}
}
