/*
 * Blinks the object five times, off and on for 0.25 s each, then deactivates it, for about 2.5 s
 * in all. Disabling the object stops a running blink.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Heart : MonoBehaviour {

	public void NhapNhay()
	{
		// The coroutine is started by name so that OnDisable can stop it with the same string.
		StartCoroutine("AnimNhapNhay");
		}

	void OnDisable(){		
		StopCoroutine("AnimNhapNhay");
		}

	IEnumerator  AnimNhapNhay()
	{
		for(int i=0;i<5;i++)
		{
			this.renderer.enabled=false;
			yield return new WaitForSeconds(0.25f);
			this.renderer.enabled=true;
			yield return new WaitForSeconds(0.25f);
			}
		gameObject.SetActive(false);
		}
	
	void Start () {
			
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	}
