/*
 * Handles the game-over screen: each click is raycast at its world point, and hitting the rePlay
 * or home object plays the button sound when Common.sound is on. Both buttons load Home after 0.5
 * s and reset the score, with Common.replayGame telling Home which button was pressed.
 */
using UnityEngine;
using System.Collections;

public class TouchGameOver : MonoBehaviour {
	public GameObject rePlay;
	public GameObject home;
	public AudioClip audioButton;
	// Use this for initialization
	void Start () {
		if(Common.sound == false)
		{
			audio.Pause();
		}
		else if(Common.sound == true)
		{
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
		     // A zero-direction ray only finds the collider lying under the clicked point.
		     RaycastHit2D raycastHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
		     if(raycastHit.collider != null){
				
				if(raycastHit.transform.gameObject == rePlay)
				{
					if(Common.sound == true)
					{
						audio.PlayOneShot(audioButton);	
					}					
					StartCoroutine(ShowHome(false));
				}
	         	
				if(raycastHit.transform.gameObject == home)
				{
					if(Common.sound == true)
					{
						audio.PlayOneShot(audioButton);
					}					
					StartCoroutine(ShowHome(true));
				}
			}
		}
	}
	
	IEnumerator ShowHome(bool _home)
	{
		// The delay lets the button sound play before the scene changes.
		yield return new WaitForSeconds(0.5f);
		
		if(_home)
		{
			Application.LoadLevel("Home");
			Common.replayGame = false;
			Common.score = 0;
		}
		else
		{
			Application.LoadLevel("Home");
			Common.replayGame = true;
			Common.score = 0;
		}
	}
}
