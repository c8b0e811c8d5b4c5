/*
 * Spawns one of six pooled obstacle objects in a lane other than the one passed in, slides it from
 * x 6.3 to x -6.3 with a linear DOTween move, and hides it again when the move completes.
 * LoadOpstruction picks the type and lane and records the type in arrSaveType and its object in
 * the shared Common.saveTypeOb2. GetConstruction then positions the object and starts its tween,
 * and disabled drops the front entry of both lists. Past a score of 120, a spawn may also start an
 * item in LoadItem or a second obstacle in LoadConstruction_3 that avoids both lanes, followed by
 * a three-second cooldown. Update pauses tweens when Common.die is set and shortens travel time
 * once at score 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
public class LoadConstruction_2 : MonoBehaviour {
    public GameObject barier;//0
    public GameObject barier_1;//1
    public GameObject barier_stone;//2
    public GameObject barier_chanduong;//3
    public GameObject barier_cong;//4
    public GameObject barier_lopxe;//5

    private Vector3 positionLaneOne;
    private Vector3 positionLaneTwo;
    private Vector3 positionLaneThree;
    private Vector3 positionLaneFour;

    /// <summary>
    /// Indexed by type number 0 to 5, in the order of the fields above; values in arrSaveType index
    /// into it.
    /// </summary>
    private Transform[] transFromConstruction = new Transform[6];
    private CalnorenBase calnorenBase;
    private int randomItem;
    /// <summary>
    /// Seconds for the 12.6 units from x 6.3 to x -6.3: 1.8 at start (7 units per second), and 1.5
    /// from score 100 on.
    /// </summary>
    private float time;
    private int lane;
    /// <summary>
    /// Type numbers of obstacles in flight, oldest first; disabled removes index 0 each time a move
    /// finishes, so entries must be added in spawn order.
    /// </summary>
    public List<int> arrSaveType;
    private bool checkGameOver;
    private bool updateSpeed;

    List<Construction> listConstruction;

    public GameObject loadThree;
    LoadConstruction_3 loadContruction_3;
    /// <summary>
    /// Cleared while the three-second wait in CoroutineLoad runs, so at most one extra spawn is
    /// tried per cooldown.
    /// </summary>
    bool canLoadConstruction3;
    /// <summary>
    /// Lane passed to the latest LoadOpstruction call, handed on so the extra spawn avoids it as
    /// well as the lane just chosen.
    /// </summary>
    int laneOne;

    public GameObject item;
    LoadItem loadItem;

    void Awake()
    {
        calnorenBase = new CalnorenBase();
        transFromConstruction[0] = barier.transform;
        transFromConstruction[1] = barier_1.transform;
        transFromConstruction[2] = barier_stone.transform;
        transFromConstruction[3] = barier_chanduong.transform;
        transFromConstruction[4] = barier_cong.transform;
        transFromConstruction[5] = barier_lopxe.transform;

        listConstruction = new List<Construction>();
        listConstruction.Add(barier.GetComponent<Construction>());
        listConstruction.Add(barier_1.GetComponent<Construction>());
        listConstruction.Add(barier_stone.GetComponent<Construction>());
        listConstruction.Add(barier_chanduong.GetComponent<Construction>());
        listConstruction.Add(barier_cong.GetComponent<Construction>());
        listConstruction.Add(barier_lopxe.GetComponent<Construction>());

        // Static list of obstacle objects in flight, appended alongside arrSaveType so disabled
        // can drop index 0 of each; LoadConstruction_3 also assigns it in its own Awake.
        Common.saveTypeOb2 = new List<GameObject>();

        // The other spawners are reached through components on the assigned objects;
        // GetConstruction calls them.
        loadContruction_3 = loadThree.GetComponent<LoadConstruction_3>();
        loadItem = item.GetComponent<LoadItem>();
    }

    void Start()
    {
        arrSaveType = new List<int>();
        // Spawn points sit at x 6.3, with y falling from lane 0 to lane 3.
        positionLaneOne = new Vector3(6.3f, 0.82f, -2f);
        positionLaneTwo = new Vector3(6.3f, -0.36f, -2f);
        positionLaneThree = new Vector3(6.3f, -1.48f, -2f);
        positionLaneFour = new Vector3(6.3f, -2.66f, -2f);
        checkGameOver = true;
        updateSpeed = true;
        canLoadConstruction3 = true;
        time = 1.8f;
        lane = 0;
    }

    //bắt đầu load vật cản
    public void LoadOpstruction(int _lane)
    {
        laneOne = _lane;
        // Range(0, 6) on ints yields 0 to 5, one of the six types.
        randomItem = UnityEngine.Random.Range(0, 6); //random loại vật cản

        bool check = true;
        bool condition = false;

        // Rerolls 0 to 3 until the lane differs from _lane; a _lane outside 0 to 3 lets the first
        // roll pass. Once set, condition stays true, and break leaves the loop at once.
        while (check) //chọn lane load vật cản 
        {
            lane = UnityEngine.Random.Range(0, 4);
            if (lane != _lane)
            {
                condition = true;
            }
            if (condition)
            {
                check = false;
                // The type is queued here, before GetConstruction, so if this type is still
                // moving, List.Remove there drops the first match, the earlier entry, and keeps
                // this new one.
                arrSaveType.Add(randomItem); //add loại vật cản vào list

                // Writes type and lane onto the pooled object's Construction component; a later
                // spawn of the same type overwrites them.
                listConstruction[randomItem].Type = randomItem;
                listConstruction[randomItem].Lane = lane;

                //thêm phần tử game object của loại vật cản vào list
                switch (randomItem)
                {
                    case 0:
                        Common.saveTypeOb2.Add(barier);
                        break;
                    case 1:
                        Common.saveTypeOb2.Add(barier_1);
                        break;
                    case 2:
                        Common.saveTypeOb2.Add(barier_stone);
                        break;
                    case 3:
                        Common.saveTypeOb2.Add(barier_chanduong);
                        break;
                    case 4:
                        Common.saveTypeOb2.Add(barier_cong);
                        break;
                    case 5:
                        Common.saveTypeOb2.Add(barier_lopxe);
                        break;
                }
                break;
            }
        }

        //lựa chọn lane tương ứng
        switch (lane)
        {
            case 0:
                GetConstruction(randomItem, positionLaneOne);
                break;
            case 1:
                GetConstruction(randomItem, positionLaneTwo);
                break;
            case 2:
                GetConstruction(randomItem, positionLaneThree);
                break;
            case 3:
                GetConstruction(randomItem, positionLaneFour);
                break;
        }
    }

    //đưa game object có sẵn ra để sử dụng (có nghĩa là load vật cản)
    private void GetConstruction(int type, Vector3 position)
    {
        // A type still moving restarts: its old tween and its older list entry go.
        if (transFromConstruction[type].DOKill() > 0)
        {
            // DOKill returns how many tweens it killed, so these removals run only when the object
            // was still mid-move.
            arrSaveType.Remove(type);
            Common.saveTypeOb2.Remove(transFromConstruction[type].gameObject);
        }
        switch (type)
        {
            case 0:
                barier.SetActive(true);
                transFromConstruction[type].localPosition = position;
                // Each type is a single instance, so a spawn reuses it: activate, jump to the
                // lane's start point, then move linearly to x -6.3 over time seconds and call
                // disabled at the end.
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled);
                break;
            case 1:
                barier_1.SetActive(true);
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled);
                break;
            case 2:
                barier_stone.SetActive(true);
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled);
                break;
            case 3:
                barier_chanduong.SetActive(true);
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled);
                break;
            case 4:
                barier_cong.SetActive(true);
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled);
                break;
            case 5:
                barier_lopxe.SetActive(true);
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled);
                break;
        }

        // Extra spawns need a score above 120 and no running cooldown.
        if (canLoadConstruction3 && Common.score > 120)
        {
            canLoadConstruction3 = false;
            // Range(0, 15) yields 0 to 14: 1 spawns an item (1 in 15), 2, 3, 7 or 9 spawn a second
            // obstacle (4 in 15), and other values spawn nothing; the cooldown starts in every
            // case.
            int random = UnityEngine.Random.Range(0, 15);

            switch (random)
            {
                case 1:
                    loadItem.LoadItemPlay_2(laneOne, lane);
                    break;
                case 2:
                    loadContruction_3.LoadOpstruction(laneOne, lane);
                    break;
                case 3:
                    loadContruction_3.LoadOpstruction(laneOne, lane);
                    break;
                case 7:
                    loadContruction_3.LoadOpstruction(laneOne, lane);
                    break;
                case 9:
                    loadContruction_3.LoadOpstruction(laneOne, lane);
                    break;
            }
            // Started by name, so the coroutine is looked up through the method name
            // CoroutineLoad.
            StartCoroutine("CoroutineLoad");
        }
    }

    private IEnumerator CoroutineLoad()
    {
        // After three seconds, extra spawns may be tried again.
        yield return new WaitForSeconds(3f);
        canLoadConstruction3 = true;
    }

    //hàm tắt active vật cản khi kết thúc anim/khi dừng game
    void disabled()
    {
        // Hides the type at the front of the queue rather than looking up which tween finished,
        // then drops the front entry of both lists, so it relies on moves ending in the order they
        // were queued.
        switch (arrSaveType[0])
        {
            case 0:
                barier.SetActive(false);
                break;
            case 1:
                barier_1.SetActive(false);
                break;
            case 2:
                barier_stone.SetActive(false);
                break;
            case 3:
                barier_chanduong.SetActive(false);
                break;
            case 4:
                barier_cong.SetActive(false);
                break;
            case 5:
                barier_lopxe.SetActive(false);
                break;
        }
        arrSaveType.RemoveAt(0);
        Common.saveTypeOb2.RemoveAt(0);
    }

    private void Gameover()
    {
        // Pauses, without killing, the tween on each queued type, then cancels any Invoke
        // scheduled by name for LoadOpstruction on this component.
        foreach (int i in arrSaveType)
        {
            transFromConstruction[i].DOPause();
        }
        CancelInvoke("LoadOpstruction");
    }

    //tang toc do xuat hien vat can
    private void ChangeSpeed()
    {
        // All in-flight tweens are killed first, then each is restarted from where it stands.
        foreach (int i in arrSaveType)
        {
            transFromConstruction[i].DOKill();
        }

        foreach (int i in arrSaveType)
        {

            Vector3 startPos = transFromConstruction[i].localPosition;
            float length = startPos.x - (-6.3f);
            // Keeps a pace of 8.4 units per second, which matches the new 1.5 s for the full 12.6
            // units: an obstacle at x 0 gets 6.3 / 8.4 = 0.75 s.
            float duration = length / 8.4f;//khoảng cách từ vật cản xuất hiện đến tối đa màn hình

            // The new tween again ends in disabled, so the queue order stays as it was.
            transFromConstruction[i].DOLocalMoveX(-6.3f, duration).SetEase(Ease.Linear).OnComplete(disabled);
        }
    }

    void Update()
    {
        // On frames where Common.die is set, every queued tween is paused and invoked spawns are
        // cancelled.
        if (checkGameOver && Common.die)
        {
            foreach (int i in arrSaveType)
            {
                transFromConstruction[i].DOPause();
            }
            CancelInvoke("LoadOpstruction");
            checkGameOver = true;
        }

        // One-time switch at score 100: new spawns use 1.5 s, and tweens already in flight are
        // retimed by ChangeSpeed.
        if (updateSpeed && Common.score >= 100)
        {
            time = 1.5f;
            updateSpeed = false;
            ChangeSpeed();
        }
    }
}
