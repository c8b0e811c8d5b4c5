/*
 * Drives a chaser. Running starts its run animation and slides it to x = -5.42 over two seconds.
 * Pausing and resuming freeze and restart both its animator and its tweens, and Update freezes it
 * once Common.die is set.
 */
using UnityEngine;
using DG.Tweening;

public class Cop : MonoBehaviour {

	private Transform thisTransfrom;
	private Animator anim;
	private bool checkGameover;
	void Awake(){
		thisTransfrom=transform;
		anim=GetComponent<Animator>();
		}
	
	void Start () {
	checkGameover=true;
	}
	
public void Running()
{


		anim.SetTrigger("run");
		thisTransfrom.DOLocalMoveX(-5.42f,2f,false).SetEase(Ease.Linear);
}

public void PauseCop(){
		// Animator speed 0 holds the current frame, and DOPause keeps the tween so that ResumeCop
		// can continue it.
		anim.speed=0;
		thisTransfrom.DOPause();
	}

public void ResumeCop()
{	
		
		anim.speed=1;
		thisTransfrom.DOPlay();
	}


void GameOverCop(){

	anim.speed=0;
	thisTransfrom.DOPause();
	}

void Update(){
if(checkGameover&&Common.die){
	GameOverCop();
	checkGameover=true;
	}	
	}
}
