/*
 * Handles the help screen: a click raycast onto the rePlay object plays the button sound when
 * Common.sound is on, then loads Home after a half-second delay.
 */
using UnityEngine;
using System.Collections;

public class TouchHelp : MonoBehaviour {
	public GameObject rePlay;
	public AudioClip audioButton;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
		     RaycastHit2D raycastHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
		     if(raycastHit.collider != null){
				
				if(raycastHit.transform.gameObject == rePlay)
				{
					if(Common.sound == true)
					{
						audio.PlayOneShot(audioButton);
					}					
					StartCoroutine(ShowHome());
				}
	         	
			}
		}
	}
	
	IEnumerator ShowHome()
	{
		// Gives the button sound time to play before leaving the scene.
		yield return new WaitForSeconds(0.5f);
		
		
			Application.LoadLevel("Home");
			
	}

}
