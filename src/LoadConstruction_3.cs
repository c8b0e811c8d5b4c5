/*
 * Spawns one of six pooled obstacle objects when called, as LoadConstruction_2 does past score
 * 120, in a lane free of both lanes passed in, and slides it from x 6.3 to x -6.3 with a linear
 * DOTween move. The type goes into arrSaveType and the object into the shared Common.saveTypeOb2.
 * When a move completes, disabled hides the front type and drops the front entry of both lists.
 * Update pauses queued tweens when Common.die is set and, once the score reaches 100, shortens
 * travel time to 1.5 s and retimes tweens in flight.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

public class LoadConstruction_3 : MonoBehaviour
{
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
    /// Indexed by type number 0 to 5; values in arrSaveType index into it.
    /// </summary>
    private Transform[] transFromConstruction = new Transform[6];
    private CalnorenBase calnorenBase;
    private int randomItem;
    private float time;
    private int lane;
    /// <summary>
    /// Type numbers in flight, oldest first; disabled consumes index 0.
    /// </summary>
    public List<int> arrSaveType;
    private bool checkGameOver;
    private bool updateSpeed;

    List<Construction> listConstruction;

   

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

        // Assigns the same static list that LoadConstruction_2 also creates in Awake. Whichever
        // Awake runs last owns it; both spawners add to it and remove from it.
        Common.saveTypeOb2 = new List<GameObject>();
    }

    void Start()
    {
        arrSaveType = new List<int>();
        // Lane start points at x 6.3; lanes 0 and 3 use slightly different y values than in
        // LoadConstruction_2.
        positionLaneOne = new Vector3(6.3f, 0.75f, -2f);
        positionLaneTwo = new Vector3(6.3f, -0.36f, -2f);
        positionLaneThree = new Vector3(6.3f, -1.48f, -2f);
        positionLaneFour = new Vector3(6.3f, -2.71f, -2f);
        checkGameOver = true;
        updateSpeed = true;
        time = 1.8f;
        lane = 0;
    }

    //load vật cản Chế độ 3
    public void LoadOpstruction(int _lane_1, int _lane_2)
    {
        // Yields 0 to 5.
        randomItem = UnityEngine.Random.Range(0, 6); //random loại vật cản

        bool check = true;
        bool condition = false;

        // Rerolls 0 to 3 until the lane differs from both arguments: with lanes 1 and 2 passed in,
        // only 0 or 3 pass; with both arguments equal, three lanes remain.
        while (check) //chọn lane load vật cản 
        {
            lane = UnityEngine.Random.Range(0, 4);
            if (lane != _lane_1 && lane != _lane_2)
            {
                condition = true;
            }
            if (condition)
            {
                check = false;
                // Both lists are filled before GetConstruction starts the move, in the same order,
                // so disabled can pair index 0 of each.
                arrSaveType.Add(randomItem); //add loại vật cản vào list
                // Stores type and lane on the pooled object's Construction component, replacing
                // values from an earlier spawn of that type.
                listConstruction[randomItem].Type = randomItem;
                listConstruction[randomItem].Lane = lane;
                // The same object as the matching field barier through barier_lopxe, picked by
                // index instead of by a switch.
                Common.saveTypeOb2.Add(transFromConstruction[randomItem].gameObject);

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
        switch (type)
        {
            case 0:
                barier.SetActive(true);
                transFromConstruction[type].localPosition = position;
                // Activates the pooled object, places it at the lane start, and moves it linearly
                // to x -6.3 over time seconds, ending in disabled.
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
    }

    //hàm tắt active vật cản khi kết thúc anim/khi dừng game
    void disabled()
    {
        // Hides the front queued type rather than the one whose tween ended, so it relies on moves
        // finishing in queue order.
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
        // Pauses each queued tween and cancels Invoke calls for LoadOpstruction on this component.
        foreach (int i in arrSaveType)
        {
            transFromConstruction[i].DOPause();
        }
        CancelInvoke("LoadOpstruction");
    }

    //tang toc do xuat hien vat can
    private void ChangeSpeed()
    {
        // Every in-flight tween is killed before each is restarted from its current x.
        foreach (int i in arrSaveType)
        {
            transFromConstruction[i].DOKill();
        }

        foreach (int i in arrSaveType)
        {

            Vector3 startPos = transFromConstruction[i].localPosition;
            float length = startPos.x - (-6.3f);
            // At 8.4 units per second, the full 12.6 units take 1.5 s, the new value of time; from
            // x 2.1 the remaining 8.4 units take 8.4 / 8.4 = 1 s.
            float duration = length / 8.4f;//khoảng cách từ vật cản xuất hiện đến tối đa màn hình

            transFromConstruction[i].DOLocalMoveX(-6.3f, duration).SetEase(Ease.Linear).OnComplete(disabled);
        }
    }

    void Update()
    {
        // Each frame with Common.die set pauses queued tweens and cancels invoked spawns.
        if (checkGameOver && Common.die)
        {
            foreach (int i in arrSaveType)
            {
                transFromConstruction[i].DOPause();
            }
            CancelInvoke("LoadOpstruction");
            checkGameOver = true;
        }

        // Once the score reaches 100, updateSpeed clears, so the speed-up runs one time.
        if (updateSpeed && Common.score >= 100)
        {
            time = 1.5f;
            updateSpeed = false;
            ChangeSpeed();
        }
    }
}
