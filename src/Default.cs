using UnityEngine;

public class Default : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
	//set gia tri cua common	
	Common.playGame=false;
	// Run state resets every scene load; the lane starts at index 1, the second lane.
	Common.lane=1;
	Common.score=0;
	Common.pauseGame=false;	
	Common.die=false;
		
		//thiet lap sharedpreference
	if(!PlayerPrefs.HasKey("MafiaRunSound")){		
		 PlayerPrefs.SetInt("MafiaRunSound",1);
		}
		if(!PlayerPrefs.HasKey("MafiaRunVibrate")){		
		 PlayerPrefs.SetInt("MafiaRunVibrate",1);
		}
	}


}
