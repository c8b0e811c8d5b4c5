/*
 * Each enable plays the object's sprite animation and deactivates the object 0.25 seconds later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DelayedDeactivator : MonoBehaviour {
	tk2dSpriteAnimator anim;
	
	void Awake() {
		// Set in Awake because OnEnable runs before Start and needs this reference.
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Disable()
	{
		anim.Play();
		
		yield return new WaitForSeconds(0.25f);
		
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		StartCoroutine("Disable");
	}
	
	void OnDisable()
	{
		StopCoroutine("Disable");
	}
}
