using UnityEngine;

public class Pause : MonoBehaviour {
	Transform thisTransform;
	
	void Awake()
	{
		thisTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable() {
		// Each showing starts at normal size, whatever scale was left from before.
		thisTransform.localScale = new Vector3(1,1,1);
	}
	void Run () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
