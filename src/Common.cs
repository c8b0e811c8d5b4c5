/*
 * Static flags and object lists shared between scripts. Because they are static, their values
 * outlive scene loads such as a replay.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common : MonoBehaviour {

	public static bool playGame; //action true
	public static bool sound;
	public static int score;
	public static int lane;
	public static bool die;
	public static bool replayGame;
	public static bool pauseGame;
	public static bool vibrate;
	public static List<GameObject> saveTypeOb1;
	public static List<GameObject> saveTypeOb2;
	public static List<GameObject> saveTypeItem;
}
