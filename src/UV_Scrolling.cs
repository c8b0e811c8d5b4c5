using UnityEngine;
using System.Collections;

/// <summary>
/// Scrolls the material texture while a run is active.
/// </summary>
public class UV_Scrolling : MonoBehaviour {
	
	public float scrollSpeed = 0.05f;

	public bool isVertical;

	private float defaultSpeed;
	private bool updateSpeed;
	public bool isRoad;

	void Start () {
		defaultSpeed = scrollSpeed;
		updateSpeed = true;
	}

	void Update () {
		if (Common.playGame) {
			// The offset follows total elapsed time, so changing the speed makes the texture jump
			// rather than continue smoothly.
			float offset = Time.time * -scrollSpeed;
			if (isVertical) {
				renderer.material.mainTextureOffset = new Vector2(0, offset);
			} else {
				renderer.material.mainTextureOffset = new Vector2(offset, 0);
			}
			// Road layers switch permanently to 0.7 once the score reaches 100, and that becomes
			// the speed restored after a boost; a boost under way keeps its speed.
			if (updateSpeed && Common.score >= 100 && isRoad) {
				updateSpeed = false;
				if (scrollSpeed == defaultSpeed) {
					scrollSpeed = 0.7f;
				}
				defaultSpeed = 0.7f;
			}
		}
	}

	/// <summary>
	/// Temporary boost that returns to defaultSpeed after 3 s; overlapping boosts can restore the
	/// speed early.
	/// </summary>
	public void IncreaseSpeed (float speed) {
		scrollSpeed = speed;
		StartCoroutine (DefaultSpeed());
	}

	IEnumerator DefaultSpeed () {
		yield return new WaitForSeconds(3f);
		scrollSpeed = defaultSpeed;
	}
}
