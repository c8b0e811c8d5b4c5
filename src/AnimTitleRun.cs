/*
 * Shows a title sprite after a half-second delay with a short horizontal stretch, unless
 * Common.replayGame is set, in which case the object is simply deactivated. RunPlay slides it left
 * and then deactivates it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class AnimTitleRun : MonoBehaviour {
	Transform thisTransform;
	Renderer thisRender;
	void Awake()
	{
		thisTransform=transform;
		thisRender=gameObject.renderer;
		
	}
	// Use this for initialization
	void Start () {
		// The renderer stays hidden until the coroutine's delay ends, so nothing shows in the
		// first half second.
		thisRender.enabled=false;
		if(Common.replayGame){
			gameObject.SetActive(false);
		}else{
		StartCoroutine("run");
		}		
	}
	
	IEnumerator run()
	{
		yield return new WaitForSeconds(0.5f);
			thisRender.enabled=true;
			Vector3[] endValues={new Vector3(1f,1f,1f),new Vector3(1.2f,1f,1f),new Vector3(1f,1f,1f)};	
			float[]duration={0.5f,0.5f,0.5f};						
			// The scale goes to 1, stretches to 1.2 wide, then returns to 1, with 0.5 s for each
			// step.
			DOTween.ToArray(()=>thisTransform.localScale,x=>thisTransform.localScale=x,endValues,duration);
	}
	
	public void RunPlay()
	{
		// The slide takes 0.1 s to reach local x = -7. Disable runs only after the tween finishes.
		thisTransform.DOLocalMoveX(-7,0.1f,false).SetEase(Ease.Linear).OnComplete(Disable);		
	}
	void Disable(){
		gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
