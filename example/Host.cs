// The engine's host: loads Home, then reads typed commands, one a line, until the input ends, and
// turns them into mouse input and frames for the scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start("Home");
		string line;
		while ((line = Console.ReadLine()) != null) Execute(line.Trim());
	}

	/// <summary>Loads the scene and runs its first frame, as a launch does.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	public static void Execute(string command)
	{
		string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "", argument = words.Length > 1 ? words[1] : null;
		double seconds;
		if (verb == "tap" && argument == null) Tap();
		else if (verb == "tap") { if (!Tap(argument)) Console.WriteLine(argument + " is not an active object"); }
		else if (verb == "swipe" && (argument == "up" || argument == "down")) Swipe(argument == "up");
		else if (verb == "wait" && double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
		else if (verb == "show") Console.Write(Show());
		else if (verb != "") Console.WriteLine("unknown command: " + command);
	}

	/// <summary>Finds an object of the loaded scene by name, or by a path of names such as construction/barier.</summary>
	public static GameObject Find(string path)
	{
		GameObject found = null;
		foreach (string name in path.Split('/'))
			found = Engine.Objects.FirstOrDefault(o => o.name == name && (found == null || o.transform.parent == found.transform));
		return found;
	}

	/// <summary>Press and release over the centre of the object's collider; false when it is not active.</summary>
	public static bool Tap(string name)
	{
		GameObject target = Find(name);
		if (target == null || !target.activeInHierarchy) return false;
		Camera camera = Camera.main;
		float unit = 2 * camera.orthographicSize / Screen.height;
		Vector3 offset = target.transform.position - camera.transform.position;
		Press(new Vector2(offset.x / unit + Screen.width / 2f, offset.y / unit + Screen.height / 2f));
		return true;
	}

	/// <summary>Press and release over a spot with no button, between lanes one and two.</summary>
	public static void Tap()
	{
		Press(new Vector2(100, Screen.height / 2f));
	}

	static void Press(Vector2 position)
	{
		Input.SetMouse(position, true);
		Engine.Frame();
		Input.SetMouse(position, false);
		Engine.Frame();
	}

	/// <summary>Press at the centre, drag 200 pixels up or down over four frames, release.</summary>
	public static void Swipe(bool up)
	{
		Vector2 position = new Vector2(Screen.width / 2f, Screen.height / 2f);
		for (int step = 0; step <= 4; step++)
		{
			Input.SetMouse(new Vector2(position.x, position.y + (up ? 50 : -50) * step), true);
			Engine.Frame();
		}
		Input.SetMouse(Input.mousePosition, false);
		Engine.Frame();
	}

	/// <summary>Runs frames for that many seconds of real (unscaled) time.</summary>
	public static void Wait(double seconds)
	{
		for (double left = seconds; left > 1e-6; left -= Engine.FrameLength)
			Engine.Frame();
	}

	public static string Show()
	{
		List<string> lines = new List<string>
		{
			"scene " + Engine.SceneName + ": playGame " + Common.playGame + ", score " + Common.score + ", lane " + Common.lane
				+ ", die " + Common.die + ", pauseGame " + Common.pauseGame + ", replayGame " + Common.replayGame
				+ ", sound " + Common.sound + ", vibrate " + Common.vibrate + ", timeScale " + Time.timeScale
		};
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			string line = "  " + o.name + " " + o.transform.position;
			if (o.GetComponent<tk2dTextMesh>() != null) line += " text \"" + o.GetComponent<tk2dTextMesh>().text + "\"";
			if (o.GetComponent<tk2dSprite>() != null) line += " sprite " + o.GetComponent<tk2dSprite>().spriteId;
			if (o.GetComponent<Animator>() != null) line += " animator " + o.GetComponent<Animator>();
			if (o.GetComponent<AudioSource>() != null) line += " audio " + o.GetComponent<AudioSource>();
			if (o.renderer != null) line += o.renderer.enabled ? " shown" : " hidden";
			lines.Add(line);
		}
		return string.Join(Environment.NewLine, lines) + Environment.NewLine;
	}
}
