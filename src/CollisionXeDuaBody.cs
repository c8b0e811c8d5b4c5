/*
 * Reacts to trigger hits on the xe body. Hitting a construction obstacle hides it and shows a
 * pooled object from listNo in its place. Hitting a racing or police vehicle during play swaps it
 * out and speeds up the road.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionXeDuaBody : MonoBehaviour {
	public GameObject xe;
	public GameObject planeRoad;
	private UV_Scrolling _planeRoad;
	private List<GameObject> listNo;
	public GameObject no;
	private CalnorenBase calnorenBase;
	private GameObject environment;
	// Use this for initialization
	void Awake()
	{
		_planeRoad=planeRoad.GetComponent<UV_Scrolling>();
		listNo=new List<GameObject>();
		calnorenBase=new CalnorenBase();
		 environment=GameObject.FindWithTag("environment");
			// The pool is filled once, with a count of 5, from `no` and the object tagged
			// environment.
			calnorenBase.AddDataList(5,listNo,no,environment);
		
		}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
	 
		if (other.CompareTag ("construction")&&Common.playGame) {
			other.gameObject.SetActive(false);	

			// Takes the first inactive pooled object. If every pooled object is active, none is
			// shown for this hit.
			for(int i=0;i<listNo.Count;i++)	
			{ 
				if(!listNo[i].activeInHierarchy){
					listNo[i].SetActive(true);
					listNo[i].transform.localPosition=other.transform.localPosition;					
					break;
					}
				}

			
			}

		 else if (other.CompareTag ("xedua")||other.CompareTag ("police")) {			
			// The vehicle branch matches whether or not play is on, but acts only during play.
			if(Common.playGame)
			{
			// Turning xe off and then on in the same call makes Unity run its disable and enable
			// steps again.
			xe.SetActive(false);			
			other.gameObject.SetActive(false);	
			xe.SetActive(true);
			// The speed step is 0.8 below a score of 100 and 1 from 100 on.
			if(Common.score<100){
					_planeRoad.IncreaseSpeed(0.8f);
					}else{
					_planeRoad.IncreaseSpeed(1f);	
					}
				}
			}	
	}
}
