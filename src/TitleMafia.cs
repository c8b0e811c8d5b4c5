/*
 * Plays a short bob on the title when it starts, or hides it at once when Common.replayGame is
 * set. RunPlay slides it to local x = 7 and then deactivates it.
 */
using UnityEngine;
using DG.Tweening;
public class TitleMafia : MonoBehaviour {
    Transform thisTransform;
    Vector3 toScale;
    Vector3 toScaleGiam;
	// Use this for initialization
    void Awake()
    {
        thisTransform = transform;
    }
	void Start () {
        toScale = new Vector3(1.05f, 1.05f, 1);
        toScaleGiam = new Vector3(0.95f, 0.95f, 0.7f);
        Vector3[] jumps =  { new Vector3(0f, 0.52f,-2f), new Vector3(0f, 0.63f,-2f), new Vector3(0f, 0.52f,-2f) };
        float[] durations = { 0.7f, 0.30f, 0.2f };
        // The position runs through the points one by one, reaching y 0.52 after 0.7 s, 0.63 after
        // 0.3 s more, and 0.52 again after 0.2 s, with z fixed at -2.
        DOTween.ToArray(() => thisTransform.localPosition, x => thisTransform.localPosition = x, jumps, durations)
               .SetEase(Ease.Linear);
        if(Common.replayGame)
        {
            gameObject.SetActive(false);
        }
	}
    public void RunPlay()
    {

        thisTransform.DOLocalMoveX(7, 0.1f).SetEase(Ease.Linear).OnComplete(Disable);
    }
    void Disable()
    {
        gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
