/*
 * Scales this object from a 1136 by 640 layout to the screen, so 2272 by 1280 gives (2, 2, 1).
 */
using UnityEngine;

public class ScaleScreen : MonoBehaviour {

	void Start () {
		Vector3 scale = new Vector3(Screen.width / 1136.0f, Screen.height / 640.0f,1);
		transform.localPosition = Vector3.zero;
		transform.localScale = scale;
	}

	void Update () {

	}
}
