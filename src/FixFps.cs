/*
 * At startup this sets a 90 frame target, tunes quality and shadow settings and keeps the screen
 * awake. Each frame it raises the target back to 90 if it has been lowered.
 */
using UnityEngine;

public class FixFps : MonoBehaviour {

	private BoxCollider2D boxCollider;

	void Awake () {
		Application.targetFrameRate = 90;
		// vSync is turned off so that the frame target takes effect.
		QualitySettings.vSyncCount = 0;
		QualitySettings.antiAliasing = 0;
		if (QualitySettings.GetQualityLevel() == 0) {
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance = 15;
		} else if (QualitySettings.GetQualityLevel() == 5) {
			QualitySettings.shadowCascades = 2;
			QualitySettings.shadowDistance = 70;
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start () {
	
	}

	void Update () {
		if(Application.targetFrameRate < 90) {
			Application.targetFrameRate = 90;
		}
	}
}
