using UnityEngine;
using DG.Tweening;
public class TableBestRun : MonoBehaviour {
    Transform thisTransfrom;
	// Use this for initialization
    void Awake()
    {
        thisTransfrom = transform;
    }
    void Start () {
	
	}
    public void Running()
    {
        // Slides to local x -7 at constant speed over 0.7 s, then deactivates itself.
        thisTransfrom.DOLocalMoveX(-7, 0.7f).SetEase(Ease.Linear).OnComplete(Disable);
    }
    void Disable()
    {
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
