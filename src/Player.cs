/*
 * Runs a lane-runner character that swipes between four fixed vertical lanes, jumps on taps and
 * reacts to score thresholds, sharing state with the rest of the game through static Common fields
 * (lane, score, playGame, die and the saveType lists). The jumping flag gates taps: taps are
 * ignored while it is true, and it is cleared by CanJump, Jump or Reset. A tap disables the
 * colliders of tracked objects in other lanes, and the next swipe end turns them back on before
 * changing lane. GameOver calls Die, then loads the GameOver scene one second later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;



public class Player : MonoBehaviour {
	/// <summary>
	/// Hidden when a jump starts and shown again when the Jump coroutine ends.
	/// </summary>
	public GameObject shadown;
	#region Lane
	/// <summary>
	/// Values 0 to 3 are stored as ints in Common.lane; FirstLane is the top lane (y 0.6) and
	/// FourLane the bottom (y -2.84).
	/// </summary>
	private enum Lane
	{
		FirstLane = 0,
		TwoLane,
		ThreeLane,
		FourLane
	}
	#endregion
	
	#region variable
	private Animator anim;
	/// <summary>
	/// Seconds the Jump coroutine waits before returning to run and accepting taps again.
	/// </summary>
	private float jumpDelay = 0.5f;
	private float jumpTime ;
	private Transform thisTransfrom;
	

	private bool checkJump;
	/// <summary>
	/// Set by Start, a tap and PausePlayer; cleared by CanJump, Jump and Reset.
	/// </summary>
	private bool jumping;
	
	private Rigidbody2D thisBody2d;
	
	private Vector3 vTouchStart;
	private Vector3 vTouchEnd;
	
	private Vector3 positionLaneOne;
	private Vector3 positionLaneTwo;
	private Vector3 positionLaneThree;
	private Vector3 positionLaneFour;
	
	private bool checkGameover;
	private bool nhapnhay;
	private bool updateSpeed;
	
	public GameObject baodong;
	private bool showBaoDong;
	#endregion
	void Awake()
	{
		anim = GetComponent<Animator>();
		thisTransfrom = transform;
		
		// All four lanes share x and z and differ only in y, so swipes tween y alone while x comes
		// from Run, IncreasePosition or DicreasePosition.
		positionLaneOne = new Vector3(-2.21f,0.6f,-3f);
		positionLaneTwo = new Vector3(-2.21f,-0.5f,-3f);
		positionLaneThree = new Vector3(-2.21f,-1.65f,-3f);
		positionLaneFour = new Vector3(-2.21f,-2.84f,-3f);
		
		thisBody2d = GetComponent<Rigidbody2D>();
		
		// Sets the starting lane for Reset and the swipe handlers to read.
		Common.lane = (int)Lane.TwoLane;
		
	}
	// Use this for initialization
	void Start () {
		checkGameover = true;
		// Taps stay blocked until Run starts CanJump or Reset clears the flag.
		jumping = true;
		nhapnhay = false;
		
		anim.speed = 1f;
		updateSpeed = true;
		
		showBaoDong = false;
	}
	
	IEnumerator CanJump()
	{
		yield return new WaitForSeconds(1f);
		jumping = false;
	}
	
	/// <summary>
	/// Snaps straight to the stored lane with no tween; a Common.lane value outside 0 to 3 leaves
	/// the position unchanged.
	/// </summary>
	public void Reset()
	{
		anim.SetTrigger("run");
		
		switch(Common.lane)
		{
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
		
		checkJump = true;
		jumping = false;
	}
	public void Run()
	{
		anim.SetTrigger("run");
		// Started by name so it can be restarted the same way by ResumePlayer.
		StartCoroutine("CanJump");		
		// Slides to the shared lane x of -2.21 over 0.25 s.
		thisTransfrom.DOLocalMoveX(positionLaneOne.x,0.25f).SetEase(Ease.Linear);
	}
	
	void CheckJump()
	{
		checkJump = true;
	}
	
	void Update()
	{
		// The flag makes this one-shot, so the 1.3 speed is set once when score reaches 100; Die
		// later puts it back to 1.
		if(updateSpeed && Common.score >= 100)
		{
			updateSpeed = false;
			anim.speed = 1.3f;
		}
			
		// The flag shows baodong only once, for three seconds, the first time score passes 80.
		if(!showBaoDong && Common.score > 80)
		{
			showBaoDong = true;
			StartCoroutine("BaoDong");
		}
	}
	
	IEnumerator BaoDong()
	{
		baodong.SetActive(true);
		yield return new WaitForSeconds(3f);
		baodong.SetActive(false);
	}
	
	#region GameOver
	public void GameOver()
	{
		Die();
		checkGameover = false;
		Common.playGame = false;
		Common.die = true;
		
		// The one-second wait lets the die animation play before the scene changes.
		StartCoroutine("ShowGameOver");
	}
	
	IEnumerator ShowGameOver()
	{
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel("GameOver");
	}
	#endregion
	
	#region touch
	/// <summary>
	/// Each handler added here is removed in UnsubscribeEvent, which runs on both disable and
	/// destroy.
	/// </summary>
	void OnEnable()
	{
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;       
	}
	
	void OnDisable()
    {
        UnsubscribeEvent();
    }
	
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
	
    void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
	
	void On_SwipeStart(Gesture gesture)
	{
		// Kept so On_SwipeEnd can compare the start and end heights of the swipe.
		vTouchStart = gesture.position;
	}

	void On_Swipe(Gesture gesture)
	{
		
	}
	
	void On_SwipeEnd(Gesture gesture)
	{
		if(Common.playGame == true)
		{
			// A swipe turns back on every obstacle and item collider that a tap may have turned off
			// for other lanes.
			if(Common.saveTypeOb1.Count > 0)
			{
				foreach(GameObject item in Common.saveTypeOb1)
				{
					item.collider2D.enabled = true;
				}
			}
			
			if(Common.saveTypeOb2.Count > 0)
			{
				foreach(GameObject item in Common.saveTypeOb2)
				{
					item.collider2D.enabled = true;
				}
			}
			
			if(Common.saveTypeItem.Count > 0)
			{
				foreach(GameObject item in Common.saveTypeItem)
				{
					item.collider2D.enabled = true;
				}
			}
			
			vTouchEnd = gesture.position;
			// Stays false until the lane tween finishes and its OnComplete callback calls
			// CheckJump.
			checkJump = false;
			
			// Only y is compared: a larger end y moves one lane up, and equal heights do nothing;
			// on the top lane no case matches, so an upward swipe is ignored.
			if(vTouchStart.y < vTouchEnd.y)
			{
				switch(Common.lane)
				{
				case (int)Lane.TwoLane:
					Common.lane = (int)Lane.FirstLane;
					// Duration is the lane gap divided by 10, e.g. (0.6 - (-0.5)) / 10 = 0.11 s;
					// the lower gaps give 0.115 s and 0.119 s.
					thisTransfrom.DOLocalMoveY(positionLaneOne.y,(positionLaneOne.y - positionLaneTwo.y)/10f).SetEase(Ease.Linear).OnComplete(() => CheckJump());
					break;
				case (int)Lane.ThreeLane:
					
					Common.lane = (int)Lane.TwoLane;
					thisTransfrom.DOLocalMoveY(positionLaneTwo.y,(positionLaneTwo.y - positionLaneThree.y)/10f).SetEase(Ease.Linear).OnComplete(() => CheckJump());
					break;
				case (int)Lane.FourLane:
					
					Common.lane = (int)Lane.ThreeLane;
					thisTransfrom.DOLocalMoveY(positionLaneThree.y,(positionLaneThree.y - positionLaneFour.y)/10f).SetEase(Ease.Linear).OnComplete(() => CheckJump());
					break;			
				}
			}
			

			else if(vTouchStart.y > vTouchEnd.y)
			{
				// Moves one lane down with the same gap-based duration; on FourLane no case
				// matches and nothing happens.
				switch(Common.lane)
				{
				case (int)Lane.FirstLane:
					
					Common.lane = (int)Lane.TwoLane;
					thisTransfrom.DOLocalMoveY(positionLaneTwo.y,(positionLaneOne.y - positionLaneTwo.y)/10f).SetEase(Ease.Linear).OnComplete(() => CheckJump());
					break;
				case (int)Lane.TwoLane:
					
					Common.lane = (int)Lane.ThreeLane;
					thisTransfrom.DOLocalMoveY(positionLaneThree.y,(positionLaneTwo.y - positionLaneThree.y)/10f).SetEase(Ease.Linear).OnComplete(() => CheckJump());
					break;
				case (int)Lane.ThreeLane:
					
					Common.lane = (int)Lane.FourLane;
					thisTransfrom.DOLocalMoveY(positionLaneFour.y,(positionLaneThree.y - positionLaneFour.y)/10f).SetEase(Ease.Linear).OnComplete(() => CheckJump());
					break;		
				}
			}
		}
	}
	
	/// <summary>
	/// Returns to run after two seconds through RunAnimation, unless a tap stops it first.
	/// </summary>
	public void AnimNhapNhay()
	{
		anim.SetTrigger("nhapnhay");
		StartCoroutine("RunAnimation");
	}
	
	IEnumerator RunAnimation()
	{
		yield return new WaitForSeconds(2f);
		anim.SetTrigger("run");
	}
	
	void On_SimpleTap(Gesture gesture)
	{
		if(jumping == false && Common.playGame == true)
		{
			shadown.SetActive(false);
			
			// Stopped by name so the delayed run trigger cannot fire in the middle of the jump;
			// Jump sets run itself.
			StopCoroutine("RunAnimation");
			
			// Picks the trigger from the current layer-0 state; in any other state no jump trigger
			// is set, but the Jump coroutine still runs.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("nhapnhay"))
			{
				anim.SetTrigger("jumpnhapnhay");
			}
			else if(anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
			{
				anim.SetTrigger("jump");
			}
			
			StartCoroutine("Jump");

			jumping = true;
			
			// Objects outside the current lane lose their colliders for the jump; every item in
			// these lists must carry a Construction component, or GetComponent yields null and
			// reading Lane throws.
			if(Common.saveTypeOb1.Count > 0)
			{
				foreach(GameObject item in Common.saveTypeOb1)
				{
					Construction con = item.GetComponent<Construction>();
					if(con.Lane != Common.lane)
					{
						item.collider2D.enabled = false;
					}
				}
			}
			
			if(Common.saveTypeOb2.Count > 0)
			{
				foreach(GameObject item in Common.saveTypeOb2)
				{
					Construction con = item.GetComponent<Construction>();
					if(con.Lane != Common.lane)
					{
						item.collider2D.enabled = false;
					}
				}
			}
			
			if(Common.saveTypeItem.Count > 0)
			{
				foreach(GameObject item in Common.saveTypeItem)
				{
					Construction con = item.GetComponent<Construction>();
					if(con.Lane != Common.lane)
					{
						item.collider2D.enabled = false;
					}
				}
			}

		}
	}
	
	/// <summary>
	/// Ends the jump after jumpDelay (0.5 s): back to run, taps accepted again, shadow shown.
	/// </summary>
	IEnumerator Jump()
	{
		yield return new WaitForSeconds(jumpDelay);
		anim.SetTrigger("run");
		jumping = false;
		shadown.SetActive(true);
	}
	#endregion
	
	/// <summary>
	/// Blocks taps; ResumePlayer accepts them again one second later through CanJump.
	/// </summary>
	public void PausePlayer()
	{
		jumping = true;
	}
	
	public void ResumePlayer()
	{
		StartCoroutine("CanJump");
	}
	#region die
	
	public void Die()
	{
		anim.speed = 1f;
		anim.SetTrigger("die");
		Common.playGame = false;
	}
	#endregion
	
	
	public void DicreasePosition()
	{
		// Moves 0.5 left of the current x, not of a fixed lane, so repeated calls add up until Run
		// moves back to -2.21.
		thisTransfrom.DOLocalMoveX(thisTransfrom.localPosition.x - 0.5f,0.25f).SetEase(Ease.Linear);
	}
	
	public void IncreasePosition()
	{
		thisTransfrom.DOLocalMoveX(thisTransfrom.localPosition.x + 0.5f,0.25f).SetEase(Ease.Linear);
	}
}
