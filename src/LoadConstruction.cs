/*
 * Spawns road obstacles from six fixed objects, one per type, and reuses each object instead of
 * creating copies. On every repeating tick it picks a type that is not already moving and records
 * it in arrSaveType and Common.saveTypeOb1. It then places the object at the right end of the
 * current lane and tweens it left to x = -6.3. When a tween completes, the oldest record is
 * retired. The first spawn after a cooldown also triggers LoadConstruction_2 and starts
 * CoroutineLoad, which reopens that stage and may load an item. Update freezes everything on
 * Common.die and speeds up movement and spawning once the score passes 100.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class LoadConstruction : MonoBehaviour {
	public GameObject barier;
	public GameObject barier_1;
	public GameObject barier_stone;
	public GameObject barier_chanduong;
	public GameObject barier_cong;
	public GameObject barier_lopxe;
	private CalnorenBase calnorenBase;
	/// <summary>
	/// The array is indexed by obstacle type 0–5, in the same order as listConstruction and the
	/// switch cases. All three must stay aligned.
	/// </summary>
	private Transform[] transFromConstruction=new Transform[6];
	private int randomItem;
	private Vector3 positionLaneOne;
	private Vector3 positionLaneTwo;
	private Vector3 positionLaneThree;
	private Vector3 positionLaneFour;
	/// <summary>
	/// This is the number of seconds an obstacle takes to cross from x = 6.3 to -6.3. It is 1.8 at
	/// start (7 units/s) and 1.5 after a score of 100 (8.4 units/s).
	/// </summary>
	private float  time ;
	/// <summary>
	/// Holds the types now moving, oldest first. Each type appears at most once because it has only
	/// one object.
	/// </summary>
	public List<int> arrSaveType;
	public GameObject loadTwo;
	private LoadConstruction_2 loadContruction_2;
	private int lane;
	/// <summary>
	/// This gate lets only one second-stage call through per CoroutineLoad cooldown.
	/// </summary>
	private bool canLoadConstruction2;
	private bool checkGameOver;
	/// <summary>
	/// Makes sure the speed-up in Update happens only once.
	/// </summary>
	private bool updateSpeed;
	private float timeLoad;
	private float timeLoadConstruction2;
	private List<Construction> listConstruction;
	public GameObject item;
	private LoadItem loadItem;
	private int iItem;

	// Use this for initialization


	void Awake(){
		calnorenBase=new CalnorenBase();
		transFromConstruction[0]=barier.transform;
		transFromConstruction[1]=barier_1.transform;
		transFromConstruction[2]=barier_stone.transform;
	transFromConstruction[3]=barier_chanduong.transform;
	transFromConstruction[4]=barier_cong.transform;
	transFromConstruction[5]=barier_lopxe.transform;			
		loadContruction_2=loadTwo.GetComponent<LoadConstruction_2>();

		listConstruction=new List<Construction>();
		listConstruction.Add(barier.GetComponent<Construction>());
		listConstruction.Add(barier_1.GetComponent<Construction>());
		listConstruction.Add(barier_stone.GetComponent<Construction>());
		listConstruction.Add(barier_chanduong.GetComponent<Construction>());
		listConstruction.Add(barier_cong.GetComponent<Construction>());
		listConstruction.Add(barier_lopxe.GetComponent<Construction>());

		// A new shared list is created here and kept parallel to arrSaveType: it gets the same
		// adds and the same head removals.
		Common.saveTypeOb1=new List<GameObject>();
		loadItem=item.GetComponent<LoadItem>();

	}

	void Start () {
	arrSaveType= new List<int>();
	//khoi tao gia tri ban dau
		positionLaneOne=new Vector3(6.3f,0.82f,-2f);
		positionLaneTwo=new Vector3(6.3f,-0.36f,-2f);
		positionLaneThree=new Vector3(6.3f,-1.48f,-2f);
		positionLaneFour=new Vector3(6.3f,-2.66f,-2f);
		canLoadConstruction2=true;
		checkGameOver=true;
		updateSpeed=true;
		timeLoad=1f;
		timeLoadConstruction2=2;
		time= 1.8f;	
	}

//use trong menu

	public void CallRepeate()
	{
		// The first spawn comes after 1 s and then one follows every 1 s, until Update cancels or
		// reschedules the calls.
		InvokeRepeating("LoadOpstruction",1f,1f);
	}




	IEnumerator CoroutineLoad()
	{
		// The second-stage cooldown is 2 s at start and 1 s after a score of 100.
		yield return new WaitForSeconds(timeLoadConstruction2);
		canLoadConstruction2=true;

		// Below a score of 60 the item roll waits a further 7.5 s. The second stage has already
		// reopened by then.
		if(Common.score<60){
			yield return new WaitForSeconds(7.5f);
			}


			//load item
		 int randomItem=Random.Range(0,4);
			
			// Random.Range(0,4) on ints gives 0–3, so only 3 loads an item, a 1 in 4 chance.
			switch (randomItem)
			{
				case 3: //load xe canh sat
				loadItem.LoadItemPlay(Common.lane);
			break;
	
			}
		}

	private void LoadOpstruction()
	{
		bool checkItem=true;
		bool checkSave=true;
		// Types 0–5 are drawn until one is not in arrSaveType. For example, with {2,4} moving, a
		// draw of 4 is rejected and a draw of 1 is accepted.
		while(checkItem)
		{
			// When the list is empty, checkSave is still true from its start value, so the first
			// draw is accepted.
			if(arrSaveType.Count==0)
					{
				randomItem=Random.Range(0,6);
			}
			else
			{
				randomItem=Random.Range(0,6);
				checkSave=true;
			foreach(int j in arrSaveType)
				{
					 if(randomItem==j)
					 {
						checkSave=false;
						}
					}
				}

			if(checkSave)
				{
					checkItem=false;
				arrSaveType.Add(randomItem);
				listConstruction[randomItem].Type=randomItem;
					listConstruction[randomItem].Lane=Common.lane;
				switch (randomItem)
				{
				case 0:
					Common.saveTypeOb1.Add(barier);
					break;
				case 1:
					Common.saveTypeOb1.Add(barier_1);
					break;
				case 2:
					Common.saveTypeOb1.Add(barier_stone);
					break;
				case 3:
					Common.saveTypeOb1.Add(barier_chanduong);
					break;
				case 4:
					Common.saveTypeOb1.Add(barier_cong);
					break;
				case 5:
					Common.saveTypeOb1.Add(barier_lopxe);
					break;
				}
					// Leaves the while loop once a free type has been recorded.
					break;
				}

			}


			// Lanes 0–3 map to the four start positions.
			switch (Common.lane)
			{
			case 0://load lane 1			
				GetConstruction(randomItem,positionLaneOne);
				
				break;
			case 1://load lane 2			
				GetConstruction(randomItem,positionLaneTwo);
				break;

			case 2://load lane 3
				GetConstruction(randomItem,positionLaneThree);
				break;
			case 3://load lane 4
				GetConstruction(randomItem,positionLaneFour);
				break;
			}
		}
	private void GetConstruction(int type,Vector3 position)
	{
				switch (type) 	
		{				case 0:
			barier.SetActive(true);
			// Resetting to the lane start before tweening makes a reused object enter from the
			// right edge again.
			transFromConstruction[type].localPosition=position;
			transFromConstruction[type].DOLocalMoveX(-6.3f,time,false).SetEase(Ease.Linear).OnComplete(disabled);
			break;
			case 1:
			barier_1.SetActive(true);
			transFromConstruction[type].localPosition=position;
			transFromConstruction[type].DOLocalMoveX(-6.3f,time,false).SetEase(Ease.Linear).OnComplete(disabled);
			break;
			
			case 2:
			barier_stone.SetActive(true);
			transFromConstruction[type].localPosition=position;
			transFromConstruction[type].DOLocalMoveX(-6.3f,time,false).SetEase(Ease.Linear).OnComplete(disabled);
			break;

			case 3:
			barier_chanduong.SetActive(true);
			transFromConstruction[type].localPosition=position;
			transFromConstruction[type].DOLocalMoveX(-6.3f,time,false).SetEase(Ease.Linear).OnComplete(disabled);
			break;
			

			case 4:
			barier_cong.SetActive(true);
			transFromConstruction[type].localPosition=position;
			transFromConstruction[type].DOLocalMoveX(-6.3f,time,false).SetEase(Ease.Linear).OnComplete(disabled);
			break;
			

			case 5:
			barier_lopxe.SetActive(true);
			transFromConstruction[type].localPosition=position;
			transFromConstruction[type].DOLocalMoveX(-6.3f,time,false).SetEase(Ease.Linear).OnComplete(disabled);
			break;
			
		}
		//load buoc 2 cua vat can
		if(canLoadConstruction2)
		{
		// The lane is read at spawn time, so the second stage uses the same lane as this obstacle.
		lane=Common.lane;
		
			canLoadConstruction2=false;
			loadContruction_2.LoadOpstruction(lane);
			
			// The coroutine is started by name so that Update can stop it with
			// StopCoroutine(string).
			StartCoroutine("CoroutineLoad");

			}

		}


//set lai vi tri vat can
	private void disabled()
	{
		// This always retires the oldest entry. That entry is the one whose tween ended, because
		// all obstacles move at one speed and so finish in the order they started.
		switch (arrSaveType[0])
		{
		case 0:
			barier.SetActive(false);
			break;
		case 1:
			barier_1.SetActive(false);
			break;
		case 2:
			barier_stone.SetActive(false);	
			break;
		case 3:
			barier_chanduong.SetActive(false);	
			break;
		case 4:
			barier_cong.SetActive(false);	
			break;
		case 5:
			barier_lopxe.SetActive(false);	
			break;
			}

		//remove object ra khoi danh sach
		arrSaveType.RemoveAt(0);
		
		// The same head is removed from the shared list, so the two lists stay in step.
		Common.saveTypeOb1.RemoveAt(0);	
		}

//thay doi toc do chuong ngai vat

	private void ChangeSpeed()
	{
			foreach(int j in arrSaveType)
		{
		// Every tween is killed before any restart. A killed tween does not run OnComplete, so
		// disabled is not called for these objects and the queue stays intact.
		transFromConstruction[j].DOKill();

		}
		foreach(int j in arrSaveType)
		{
		Vector3 pos=transFromConstruction[j].localPosition;
		// Keeps 8.4 units/s over the remaining distance. For example, at x = 2.1 the duration is
		// (2.1 + 6.3) / 8.4 = 1 s, and from the spawn edge it is 12.6 / 8.4 = 1.5 s.
		float duration=(pos.x-(-6.3f))/8.4f;
		transFromConstruction[j].DOLocalMoveX(-6.3f,duration,false).SetEase(Ease.Linear).OnComplete(disabled);
		}

	}
	// Update is called once per frame
	
	
	void Update () {

		if(checkGameOver&&Common.die)
		{
			foreach(int j in arrSaveType)
			{
				// The tweens are paused rather than killed, so obstacles freeze in place and
				// disabled never runs.
				transFromConstruction[j].DOPause();
				}
			CancelInvoke("LoadOpstruction");
			checkGameOver=true;
			}

		// The test is score > 100, so a score of exactly 100 does not trigger the speed-up.
		if(updateSpeed&&Common.score>100)
		{
			updateSpeed=false;
			time=1.5f;
			timeLoad=0.5f;
			// Obstacles already moving are retimed, so they match new spawns that use time = 1.5.
			ChangeSpeed();
			//load cac chuong ngai vat

			CancelInvoke("LoadOpstruction");

			timeLoadConstruction2=1f;
			// Spawning restarts after 1 s and then repeats every 0.5 s.
			InvokeRepeating("LoadOpstruction",1f,timeLoad);	
			// Stopping a pending CoroutineLoad and reopening the gate lets the next spawn start a
			// fresh 1 s cooldown. Any item roll that coroutine was still waiting on is dropped.
			StopCoroutine("CoroutineLoad");
			canLoadConstruction2=true;


			}

		}
}
