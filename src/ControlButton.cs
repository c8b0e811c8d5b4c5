using UnityEngine;

/// <summary>
/// Start menu buttons, skipped on a replay.
/// </summary>
public class ControlButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Common.replayGame){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
