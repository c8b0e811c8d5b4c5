/*
 * Spawns one of three pooled item objects in a lane apart from the lanes it is given, moves it
 * linearly from x 6.3 to x -6.3 with DOTween, and hides it when the move ends. LoadItemPlay and
 * LoadItemPlay_2 differ only in avoiding one lane or two. Each picks a type, records it in
 * arrSaveType and its object in Common.saveTypeItem, then GetConstruction restarts any tween
 * already on that object and starts the new one. disabled removes the front entry of both lists,
 * Pause and Resume stop and restart queued tweens, and Update reacts to Common.die and to a score
 * of 100.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LoadItem : MonoBehaviour
{
    public GameObject speed; //vat pham 0
    public GameObject xeDua; //vat pham 1
    public GameObject xeCanhSat; //vat pham 2

    /// <summary>
    /// Indexed by item type 0 to 2, matching the comments on the fields above.
    /// </summary>
    private Transform[] transFromConstruction = new Transform[3];
    private Vector3 positionLaneOne;
    private Vector3 positionLaneTwo;
    private Vector3 positionLaneThree;
    private Vector3 positionLaneFour;
    private int randomItem;
    /// <summary>
    /// Seconds for the 12.6-unit trip: 2 at start (6.3 units per second), and 1.5 from score 100
    /// on.
    /// </summary>
    private float time;
    private float timeLoad;
    /// <summary>
    /// Item types in flight, oldest first; disabled removes index 0.
    /// </summary>
    public List<int> arrSaveType;
    private bool checkGameOver;
    private bool updateSpeed;
    private int lane;

    List<Construction> listItem;

    void Awake()
    {
        transFromConstruction[0] = speed.transform;
        transFromConstruction[1] = xeDua.transform;
        transFromConstruction[2] = xeCanhSat.transform;
        listItem = new List<Construction>();
        listItem.Add(speed.GetComponent<Construction>());
        listItem.Add(xeDua.GetComponent<Construction>());
        listItem.Add(xeCanhSat.GetComponent<Construction>());
        // Static list of item objects in flight, appended alongside arrSaveType.
        Common.saveTypeItem = new List<GameObject>();
    }
    void Start()
    {
        // Start points at x 6.3, with y falling from lane 0 to lane 3.
        positionLaneOne = new Vector3(6.3f, 0.92f, -2f);
        positionLaneTwo = new Vector3(6.3f, -0.42f, -2f);
        positionLaneThree = new Vector3(6.3f, -1.34f, -2f);
        positionLaneFour = new Vector3(6.3f, -2.63f, -2f);
        time = 2f;
        timeLoad = 8f;
        arrSaveType = new List<int>();
        checkGameOver = true;
        updateSpeed = true;
    }

    public void LoadItemPlay_2(int _lane, int _lane_two)
    {

        bool check = true;
        // Below 100, any of the three types is accepted; above 100, type 0 is rerolled, so only 1
        // or 2 come out. At exactly 100 neither branch rejects, so type 0 can still appear.
        while (check) //neu diem lon hon 100 se k xuat vat pham tang toc do
        {
            randomItem = UnityEngine.Random.Range(0, 3);
            if (Common.score <100)
            {
                check = false;
            }
            else if (Common.score > 100 && randomItem == 0)
            {
                check = true;
            }
            else
            {
                check = false;
            }
        }

        bool check_ = true;
        bool condition = false;

        // Loops until a roll passes; condition stays set once true, and break ends the loop.
        while (check_) //chọn lane load vật cản 
        {
            // Range(0, 4) gives 0 to 3; if _lane and _lane_two differ, two lanes are left.
            lane = UnityEngine.Random.Range(0, 4);
            if (lane != _lane && lane != _lane_two)
            {
                condition = true;
            }
            if (condition)
            {
                check_ = false;
                break;
            }
        }
        // Queued before GetConstruction, so when this type is still moving, List.Remove there
        // drops its earlier entry, the first match, and keeps this one.
        arrSaveType.Add(randomItem);
        // Writes type and lane onto the object's Construction component, replacing any earlier
        // values.
        listItem[randomItem].Type = randomItem;
        listItem[randomItem].Lane = lane;

        //thêm phần tử game object của loại vật cản vào list
        switch (randomItem)
        {
            case 0:
                Common.saveTypeItem.Add(speed);
                break;
            case 1:
                Common.saveTypeItem.Add(xeDua);
                break;
            case 2:
                Common.saveTypeItem.Add(xeCanhSat);
                break;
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

    public void LoadItemPlay(int _lane)
    {
       
        bool check = true;
        // Same type rule as in LoadItemPlay_2: at scores above 100, type 0 is rerolled.
        while (check) //neu diem lon hon 100 se k xuat vat pham tang toc do
        {
            randomItem = UnityEngine.Random.Range(0, 3);
            if (Common.score < 100)
            {
                check = false;
            }
            else if (Common.score > 100 && randomItem == 0)
            {
                check = true;
            }
            else
            {
                check = false;
            }
        }

        bool check_ = true;
        bool condition = false;

        while (check_) //chọn lane load vật cản 
        {
            // Lanes 0 to 3, as in LoadItemPlay_2.
            lane = UnityEngine.Random.Range(0, 4);
            if (lane != _lane)
            {
                condition = true;
            }
            if (condition)
            {
                check_ = false;
                break;
            }
        }
        // As in LoadItemPlay_2, the entry is added before GetConstruction can remove the earlier
        // one.
        arrSaveType.Add(randomItem);
        listItem[randomItem].Type = randomItem;
        listItem[randomItem].Lane = lane;

        //thêm phần tử game object của loại vật cản vào list
        switch (randomItem)
        {
            case 0:
                Common.saveTypeItem.Add(speed);
                break;
            case 1:
                Common.saveTypeItem.Add(xeDua);
                break;
            case 2:
                Common.saveTypeItem.Add(xeCanhSat);
                break;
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

    private void GetConstruction(int type, Vector3 position)
    {
        // A type still moving restarts: its old tween and its older list entry go.
        if (transFromConstruction[type].DOKill() > 0)
        {
            // DOKill returns the count of tweens killed; a count above zero means the item was
            // still moving, so its earlier queue entry and list object are dropped.
            arrSaveType.Remove(type);
            Common.saveTypeItem.Remove(transFromConstruction[type].gameObject);
        }
        switch (type)
        {
            case 0:
                // Activation is skipped when the object is already active, as when it restarts
                // mid-move; its position is still reset to the lane start.
                if (!speed.activeInHierarchy)
                {
                    speed.SetActive(true);
                }
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled); //dich chuyen vat pham ra khoi camera 
                break;
            case 1:
                if (!xeDua.activeInHierarchy)
                {
                    xeDua.SetActive(true);
                }
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled); //dich chuyen vat pham ra khoi camera 
                break;
            case 2:
                if (!xeCanhSat.activeInHierarchy)
                {
                    xeCanhSat.SetActive(true);
                }
                transFromConstruction[type].localPosition = position;
                transFromConstruction[type].DOLocalMoveX(-6.3f, time).SetEase(Ease.Linear).OnComplete(disabled); //dich chuyen vat pham ra khoi camera 
                break;
        }
    }

    //hàm tắt active các vật phẩm
    private void disabled()
    {
        // Hides the front queued type rather than the item whose tween ended, then drops the front
        // entry of both lists, relying on moves ending in queue order.
        switch (arrSaveType[0])
        {
            case 0:
                speed.SetActive(false);
                break;
            case 1:
                xeDua.SetActive(false);
                break;
            case 2:
                xeCanhSat.SetActive(false);
                break;
        }
        arrSaveType.RemoveAt(0);
        Common.saveTypeItem.RemoveAt(0);
    }

    public void Pause()
    {
        // DOTween.Pause with a target pauses the tweens on that transform; afterwards,
        // LoadItemPlay calls invoked by name on this component are cancelled.
        if(arrSaveType.Count > 0)
        {
            foreach (int i in arrSaveType)
            {
                DOTween.Pause(transFromConstruction[i]);
            }
        }
        CancelInvoke("LoadItemPlay");
    }

    public void Resume()
    {
        foreach (int i in arrSaveType)
        {
            // Plays the tweens on each queued transform again after Pause.
            DOTween.Play(transFromConstruction[i]);
        }
    }

    //tang toc do xuat hien vat can va vat pham
    private void ChangeSpeed()
    {
        // Kills all in-flight item tweens first, then restarts each from its current x.
        foreach (int i in arrSaveType)
        {
            transFromConstruction[i].DOKill();
        }

        foreach (int i in arrSaveType)
        {

            Vector3 startPos = transFromConstruction[i].localPosition;
            float length = startPos.x - (-6.3f);
            // At 8.4 units per second, the move matches the new 1.5 s over 12.6 units; an item at
            // x 4.2 has 10.5 units left, which takes 1.25 s.
            float duration = length / 8.4f;//khoảng cách từ vật cản xuất hiện đến tối đa màn hình

            transFromConstruction[i].DOLocalMoveX(-6.3f, duration).SetEase(Ease.Linear).OnComplete(disabled);
        }
    }

    void Update()
    {
        // On frames where Common.die is set, queued tweens are paused and invoked LoadItemPlay
        // calls are cancelled.
        if (checkGameOver && Common.die) //khi thua tat cac hoat dong tren man hinh
        {
            foreach (int i in arrSaveType)
            {
                transFromConstruction[i].DOPause();
            }
            CancelInvoke("LoadItemPlay");
            checkGameOver = true;
        }

        // Runs once at score 100: new items take 1.5 s, and items in flight are retimed.
        if (updateSpeed && Common.score >= 100)
        {
            updateSpeed = false;
            time = 1.5f;
            ChangeSpeed();
        }
    }
}
