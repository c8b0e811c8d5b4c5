/*
 * Lets the object switch among four fixed lanes by vertical swipes for five seconds after it is
 * enabled. After that it reactivates and resets the referenced player if that player was inactive,
 * and then disables itself. Common.lane holds the current lane: OnEnable places the object on it,
 * and each swipe updates it and tweens the y position with DOTween.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Xedua : MonoBehaviour {

	/// <summary>
	/// Values 0 to 3 are compared with Common.lane as ints, and a higher index means a lower y
	/// position.
	/// </summary>
	enum Lane {FirstLane, TwoLane, ThreeLane, FourLane};

	private Vector3 positionLaneOne;
	private Vector3 positionLaneTwo;
	private Vector3 positionLaneThree;
	private Vector3 positionLaneFour;
	private Transform thisTransfrom;
	private Animator anim;
	private Vector3 vTouchStart;
	private Vector3 vTouchEnd;
	public GameObject player;
	private Player _player;

	void Awake () {
		anim = GetComponent <Animator>();
		_player = player.GetComponent <Player>();
		thisTransfrom = transform;
		positionLaneOne = new Vector3(-2.21f, 0.36f, -3);
		positionLaneTwo = new Vector3(-2.21f, -0.62f, -3);
		positionLaneThree = new Vector3(-2.21f, -1.84f, -3);
		positionLaneFour = new Vector3(-2.21f, -3.09f, -3);
	}
	
	void Start () {
	
	}

	void Update () {
	}

	void OnEnable () {
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		anim.SetTrigger("run");
		// A Common.lane outside 0 to 3 matches no case and leaves the position unchanged.
		switch(Common.lane) {
		case (int)Lane.FirstLane:
			thisTransfrom.localPosition = positionLaneOne;
			break;
		case (int)Lane.TwoLane:
			thisTransfrom.localPosition = positionLaneTwo;
			break;
		case (int)Lane.ThreeLane:
			thisTransfrom.localPosition = positionLaneThree;
			break;
		case (int)Lane.FourLane:
			thisTransfrom.localPosition = positionLaneFour;
			break;
		}
		StartCoroutine ("Disable");
	}

	private IEnumerator Disable () {
		// Disabling the object stops this coroutine, so the five seconds restart on each enable.
		yield return new WaitForSeconds(5f);
		if(!player.activeInHierarchy) {
			player.SetActive (true);
			_player.Reset ();
		}
		gameObject.SetActive (false);
	}

	void On_SwipeStart (Gesture gesture) {
		vTouchStart = gesture.position;
	}

	void On_Swipe (Gesture gesture) {
	}

	void On_SwipeEnd (Gesture gesture) {
		vTouchEnd = gesture.position;
		// An end point above the start moves one lane up. There is no case for lane one going up
		// or lane four going down, and equal y values do nothing.
		if(vTouchStart.y < vTouchEnd.y) {
			switch(Common.lane) {
			case (int)Lane.TwoLane:
				Common.lane = (int)Lane.FirstLane;
				// The duration is the lane gap divided by 5, giving a constant speed: 0.36 minus
				// -0.62 is 0.98, which gives 0.196 seconds. Common.lane changes at once, before
				// the tween ends.
				thisTransfrom.DOLocalMoveY(positionLaneOne.y, (positionLaneOne.y - positionLaneTwo.y) / 5).SetEase (Ease.Linear);
				break;
			case (int)Lane.ThreeLane:
				Common.lane = (int)Lane.TwoLane;
				thisTransfrom.DOLocalMoveY(positionLaneTwo.y, (positionLaneTwo.y - positionLaneThree.y) / 5).SetEase (Ease.Linear);
				break;
			case (int)Lane.FourLane:
				Common.lane = (int)Lane.ThreeLane;
				thisTransfrom.DOLocalMoveY(positionLaneThree.y, (positionLaneThree.y - positionLaneFour.y) / 5).SetEase (Ease.Linear);
				break;
			}
		} else if (vTouchStart.y > vTouchEnd.y) {
			switch(Common.lane) {
			case (int)Lane.FirstLane:
				Common.lane = (int)Lane.TwoLane;
				thisTransfrom.DOLocalMoveY(positionLaneTwo.y, (positionLaneOne.y - positionLaneTwo.y) / 5).SetEase (Ease.Linear);
				break;
			case (int)Lane.TwoLane:
				Common.lane = (int)Lane.ThreeLane;
				thisTransfrom.DOLocalMoveY(positionLaneThree.y, (positionLaneTwo.y - positionLaneThree.y) / 5).SetEase (Ease.Linear);
				break;
			case (int)Lane.ThreeLane:
				Common.lane = (int)Lane.FourLane;
				thisTransfrom.DOLocalMoveY(positionLaneFour.y, (positionLaneThree.y - positionLaneFour.y) / 5).SetEase (Ease.Linear);
				break;
			}
		}
	}

	void OnDisable() {
		UnsubscribeEvent ();
		StopCoroutine("Disable");
	}
	void OnDestroy() {
		UnsubscribeEvent ();
	}
	
	/// <summary>
	/// Removing a handler that is not subscribed leaves the event unchanged, so calling this from
	/// both OnDisable and OnDestroy is harmless.
	/// </summary>
	private void UnsubscribeEvent() {
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
}
