/*
 * Handles the player's trigger hits during play. Touching a construction obstacle plays a sound
 * when sound is on and ends the game. Touching a speed pickup speeds up the road, consumes the
 * pickup and makes the player blink. After a speed pickup, this trigger is turned off for three
 * seconds, so no obstacle can end the game in that window.
 */
using UnityEngine;
using System.Collections;

public class Collision : MonoBehaviour {

	private BoxCollider2D collider;
	public GameObject player;
	private Player _player;
	private GameObject objSave;
	public GameObject objRoad;
	private UV_Scrolling planeRoad;
	private UV_Scrolling planeCityOne;
	private UV_Scrolling planeCityTwo;
	public AudioClip audioButton;
	void Awake(){
		collider=GetComponent<BoxCollider2D>();
		planeRoad=objRoad.GetComponent<UV_Scrolling>();
		_player=player.GetComponent<Player>();
		}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("construction")&&Common.playGame)
		{
	if(Common.sound){
			audio.PlayOneShot(audioButton);
					}
			_player.GameOver();
		}
		else if(other.CompareTag ("speed")&&Common.playGame)
		{
			// Turning off the collider is what gives the three-second grace period.
			// EnableCollision restores it.
			collider.enabled=false;
		// The boost is 0.8 below a score of 100 and 1 from 100 on.
		if(Common.score<100){
			planeRoad.IncreaseSpeed(0.8f);
			}else{	
			planeRoad.IncreaseSpeed(1f);
			}
			other.gameObject.SetActive(false);
			// The coroutine is started by name and waits 3 s before turning the collider back on.
			StartCoroutine("EnableCollision");
			_player.AnimNhapNhay();
		}
	}

	IEnumerator EnableCollision()
	{
		yield return new WaitForSeconds(3);
		collider.enabled=true;
	}
}
