/*
 * Plain data holders for scene paths and workshop bays. The three path classes each pair a list of
 * GameObjects with an Action callback. WorkSpaceData records a bay's index, its unlock and use
 * flags, and an optional list of ServiceData, while RacingWorkerType names three string positions.
 * The constructors only set defaults, and they create empty path lists so callers can add
 * waypoints straight away.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PathData
{
    public List<GameObject> pathGo;
    public GameObject placeGo;
    public Action callAction;

    public PathData()
    {
        pathGo = new List<GameObject>();
    }
}

public class RacingWorkerPathData
{
    public List<GameObject> pathGo;
    public int pathIndex;

    public Action callAction;

    public RacingWorkerPathData()
    {
        pathGo = new List<GameObject>();
    }
}

public class RacingShopCarPathData
{
    public List<GameObject> pathGo;
    public bool isBack;

    public bool isReverse;
    public Action callAction;

    public RacingShopCarPathData()
    {
        pathGo = new List<GameObject>();
        isBack = false;
        isReverse = false;
    }
}


public class WorkSpaceData
{
    // 维修
    public int index;
    //是否解锁
    public bool isUnlock;
    //是否占用
    public bool isUsed;
    //目标名称
    public string targetCarName;
    public List<ServiceData> serviceDatas;

    public WorkSpaceData(int index, bool isUnlock)
    {
        this.index = index;
        this.isUnlock = isUnlock;
        isUsed = false;
        targetCarName = null;
        // serviceDatas starts as null rather than an empty list, so any reader must check for null
        // before iterating.
        serviceDatas = null;
    }
}

public class ServiceData
{
    // 服务类型
    public SERVICE_TYPE serviceType;
    //服务的项目
    public int typeItemIndex;
    //待命，未开始，进行中，完成，等待接走，
    public SERVICE_STATE state;
}

public class SpecialBuidData
{
    public int levelIndex;
    public List<int> money;
    public bool isUnlock;
}

public class RacingWorkerType
{
    public const string TAIL = "tail";

    public const string LEFT = "left";

    public const string RIGHT = "right";
}
