/*
 * Fits the camera at 100 pixels per world unit, so a screen 640 pixels high gives a size of 3.2.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	
	void Awake () {
		
	}

	void Start () {
		camera.orthographicSize = Screen.height / 100.0f / 2.0f;
	}

	void Update () {

	}
}
