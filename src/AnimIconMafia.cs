/*
 * Plays a pulsing scale animation on an icon. On a fresh game, Start tweens the scale through
 * three keyframes and then hands off to two coroutines that restart each other, easing toward a
 * larger and then a smaller target scale. On a replay the object is hidden at once. RunPlay moves
 * the icon to local Y 2, then hides it and stops the pulse.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class AnimIconMafia: MonoBehaviour
{
    private Transform thisTransform;
    private Vector3 toScale;
    private Vector3 toScaleGiam;
    private int count = 0;

     void Awake()
    {
        thisTransform = transform;
    }

    void Start()
    {
        if (Common.replayGame == true)
        {
            gameObject.SetActive(false);
        }
        else
        {
            toScale = new Vector3(1.005f, 1.005f, 1f);
            // The shrink target also flattens z to 0.7, while the grow target keeps z at 1.
            toScaleGiam = new Vector3(0.99f, 0.99f, 0.7f);
            Vector3[] endValues = new Vector3[]{
                                                 new Vector3(1.005f, 1.005f, 1f),
                                                 new Vector3(1.01f, 1.01f, 1f),
                                                 new Vector3(1.005f, 1.005f, 1f)
                                                };

            // Each duration pairs with the keyframe at the same index, so the intro runs 1.2
            // seconds before Zoom starts the pulse.
            float[] durations = new float[] {0.7f, 0.3f, 0.2f };

            DOTween.ToArray( () => { return thisTransform.localScale; },
                            x => thisTransform.localScale = x,
                            endValues,
                            durations
                           ).OnComplete(Zoom);
        }
    }

    public void RunPlay()
    {
        thisTransform.DOLocalMoveY(2f, 0.1f).SetEase(Ease.Linear).OnComplete(Disable); 
    }

    void Disable()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    void Update()
    {      
    }

    public void Zoom()
    {
        StartCoroutine(AnimationZoomOutBomb());
    }

    private IEnumerator AnimationZoomOutBomb()
    {
        float currentTime = 0f;
        do
        {
            // The lerp factor is currentTime/0.5, so it reaches 1 after half a second. The scale
            // then lands exactly on the target and the loop exits.
            thisTransform.localScale = Vector3.Lerp(thisTransform.localScale, toScale, currentTime / 0.5f);
            currentTime += Time.deltaTime;
            yield return null;
        } while (thisTransform.localScale != toScale);
        // Grow and shrink coroutines start each other in turn, so the pulse runs until Disable
        // stops it.
        StartCoroutine(AnimationZoomInBomb());
    }

    private IEnumerator AnimationZoomInBomb()
    {
        float currentTime = 0f;
        do
        {
            thisTransform.localScale = Vector3.Lerp(thisTransform.localScale, toScaleGiam, currentTime / 0.5f);
            currentTime += Time.deltaTime;
            yield return null;
        } while (thisTransform.localScale != toScaleGiam);
        StartCoroutine(AnimationZoomOutBomb());
    }
}
