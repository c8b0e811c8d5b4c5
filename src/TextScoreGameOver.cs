using UnityEngine;

public class TextScoreGameOver : MonoBehaviour {
private tk2dTextMesh text;
	
	private int score;
	// Use this for initialization
	void Awake () {
		text = GetComponent<tk2dTextMesh>();
	}
	
	void Start () {
		// Counts the shown number up from 0 to Common.score, one per call, then stays put.
		InvokeRepeating("RiseNumber",0f,0.005f);
		score = 0;
	}
	
	void RiseNumber()
	{
		if(score < Common.score)
		{
			score += 1;
			text.text = score.ToString() + "M";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
