/*
 * A pickup that reacts when the player touches it during play. It hides the player, shows
 * xeCanhSat or xeDua according to its flags, speeds up the road and hides itself. typeXeCanhSat
 * takes precedence over typeXeDua. With neither flag set, only the player and the pickup are
 * hidden.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public GameObject player;
	public GameObject xeCanhSat;
	public GameObject xeDua;
	public GameObject planeRoad;
	private UV_Scrolling _planeRoad;
	public bool typeXeCanhSat;
	public bool typeXeDua;
	void Awake()
	{
		_planeRoad=planeRoad.GetComponent<UV_Scrolling>();
		}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
	if(other.CompareTag ("Player")&&Common.playGame)
			{
			player.SetActive(false);
			if(typeXeCanhSat)
		{
		xeCanhSat.SetActive(true);
			// The road speeds up by 0.8 below a score of 100 and by 1 from 100 on.
			if(Common.score<100){
					_planeRoad.IncreaseSpeed(0.8f);
					}else{
					_planeRoad.IncreaseSpeed(1f);	
					}
			}
		else if(typeXeDua)
		{
			xeDua.SetActive(true);
			if(Common.score<100){
					_planeRoad.IncreaseSpeed(0.8f);
					}else{
					_planeRoad.IncreaseSpeed(1f);	
					}
			}
			// The pickup turns itself off, so the same object cannot fire twice in a row.
			gameObject.SetActive(false);
				}
	}
}
