/*
 * Counts the running score into Common.score, or, when highScore is set, shows the best score
 * stored in PlayerPrefs. RiseScore starts counting at 5 points a second after a 0.5 s delay, and
 * from a score of 100 Update switches to 10 a second. When playGame turns false outside a pause,
 * Update stops counting, shows the final score and saves it if it beats the stored best.
 */
using UnityEngine;

public class TextScore : MonoBehaviour {
	private tk2dTextMesh text;
	
	private bool checkGameOver;
	
	public bool highScore;
	
	private bool updateSpeed;
	
	private float time;
	// Use this for initialization
	void Awake () {
		text = GetComponent<tk2dTextMesh>();
		
		// Creating the key with 0 gives Start and Update a defined best score to read and compare
		// on first launch.
		if(PlayerPrefs.HasKey("hasScoreMonkeyRun") == false)
		{
			PlayerPrefs.SetInt("hasScoreMonkeyRun",0);
		}	
	}
	
	
	public void RiseScore()
	{
		if(highScore == false)
		{
			time = 0.2f;
			InvokeRepeating("PlusScore",0.5f,time);
		}
	}
	
	void PlusScore()
	{
		Common.score += 1;
		text.text = Common.score.ToString() + "M";
	}
	
	public void GameOver()
	{
		CancelInvoke("PlusScore");
	}
	
	void Start () {
		checkGameOver = true;
		updateSpeed = true;
		
		if(highScore == true)
		{
			text.text = PlayerPrefs.GetInt("hasScoreMonkeyRun").ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(updateSpeed && Common.score >=100 && highScore == false)
		{
			updateSpeed = false;
			time = 0.1f;
			CancelInvoke("PlusScore");
			// Cancelling first stops the 0.2 s repeat, so the 0.1 s repeat is the only one adding
			// points.
			InvokeRepeating("PlusScore",0f,time);
		}
		
		if(checkGameOver == true && Common.playGame == false && highScore == false && Common.pauseGame == false)
		{
			GameOver();
			checkGameOver = false;
			text.text = Common.score.ToString() + "M";
			
			if(Common.score > PlayerPrefs.GetInt("hasScoreMonkeyRun"))
			{
				PlayerPrefs.SetInt("hasScoreMonkeyRun",Common.score);
			}
		}
	}
}
