/*
 * Pulses a button by endlessly easing its scale between 1.1 and 0.9, and hides it on replay.
 */
using UnityEngine;
using System.Collections;

public class AnimButtonPlay : MonoBehaviour
{
    Transform thisTransform;
    Vector3 toScale, toScaleGiam;

    void Awake()
    {
        thisTransform = transform;
    }

    // Use this for initialization
    void Start()
    {
        toScale = new Vector3(1.1f, 1.1f, 1f);
        toScaleGiam = new Vector3(0.9f, 0.9f, 0.7f);
        StartCoroutine(AnimationZoomOutBomb());
        // Deactivating the object also stops the pulse coroutine just started.
        if (Common.replayGame == true)
        {
            gameObject.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator AnimationZoomOutBomb()
    {
        float currentTime = 0.0f;
        do
        {
            // t = currentTime / 0.5 reaches 1 after half a second, where Lerp returns the target
            // exactly, so the loop ends.
            thisTransform.localScale = Vector3.Lerp(thisTransform.localScale, toScale, currentTime / 0.5f);
            currentTime += Time.deltaTime;
            yield return null;
        } while (thisTransform.localScale != toScale);
        StartCoroutine(AnimationZoomInBomb());
    }

    IEnumerator AnimationZoomInBomb()
    {
        float currentTime = 0.0f;
        do
        {
            thisTransform.localScale = Vector3.Lerp(thisTransform.localScale, toScaleGiam, currentTime / 0.5f);
            currentTime += Time.deltaTime;
            yield return null;
        } while (thisTransform.localScale != toScaleGiam);
        // Each coroutine starts the other, so the pulse never stops while active.
        StartCoroutine(AnimationZoomOutBomb());
    }
}
