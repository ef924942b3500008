/*
 * Runs passengers boarding and leaving the bus at a stop, and seats a starting load when the level
 * loads. A stop node handed to a StartWalk overload freezes the car and builds two queues. Leavers
 * come first, taken from seats or picked at random; then boarders, who each get a door, a route, a
 * sorted place and a staggered start delay. Unless doorGetOnGetOffLimit is ActionInSameTime,
 * boarders also wait for leavers at their door. While checkFinishActionFlag is set, Update tracks
 * who is inside the bus space, keeps the boarding and leaving totals, and calls FinishWalk once
 * both queues pass CheckFinishState. FinishWalk gives control back, completes the node and clears
 * the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using ExtensityMethodLibrary;

public class BusRoadInfo : MonoBehaviour
{

    /// 有门操作间的最小间隔时间
    public float doorGetOnGetOffMinInterval = 3.0f;

    /// 有门上下车项目，在同一个门的情况下 比如同一个门上和下车 逻辑是上车和下车顺序执行
    public DoorGetOnGetOffLimit doorGetOnGetOffLimit;
    /// 根据角色接近车门的距离 排序角色 然后执行上车队列
    public PathSortOrder getOnPathSortOrder = PathSortOrder.Ascending;
    /// 上车路径 和门对应
    public List<PathInfo> getInPathList = new List<PathInfo>();
    /// 上车反方向路径
    public List<PathInfo> getInInverseInitPathList = new List<PathInfo>();
    /// <summary>
    /// Indexed by doorIndex in InBusSpace: a boarder counts as inside once GetDistanceOffset to its
    /// door's point is at or below thresholdValue.
    /// </summary>
    public List<Transform> inDoorPositionList = new List<Transform>();
    //拟定 全部人物都进入车门的空间才可以下一个阶段
    public DancePeople inActionPeople;
    //反方向路径跳过的点数
    public int inverseSkipCount;

    /// <summary>
    /// The node-taking StartWalk overloads leave just one of these three set, and FinishWalk clears
    /// all of them after completing the set one.
    /// </summary>
    public GetOnBusNode getOnMission;
    public GetOffBusNode getOffMission;
    public GetOnAndOffBusNode getOnAndOffMission;

    /// 根据角色接近车门的距离 排序角色 然后执行下车队列
    public PathSortOrder getOffPathSortOrder = PathSortOrder.Descending;
    /// 下车路径 和门对应
    public List<PathInfo> getOffPathList = new List<PathInfo>();
    /// 下车反方向路径
    public List<PathInfo> getOffInverseInitPathList = new List<PathInfo>();
    /// <summary>
    /// Indexed by doorIndex in InBusSpace: a leaver counts as inside while GetDistanceOffset to its
    /// door's point is at least thresholdValue.
    /// </summary>
    public List<Transform> outDoorPositionList = new List<Transform>();
    /// 车上所有人 包括 已经上车/乘在车上/下车中的人
    public List<DancePeople> currentPeoplelist = new List<DancePeople>();
    /// 上车人员队列
    public List<DancePeople> currentMissionGetOnList = new List<DancePeople>();
    /// 下车人员队列
    public List<DancePeople> currentMissionGetOffList = new List<DancePeople>();
    /// 拟定人物走到门边的最小操作间隔时间
    public float minInterval = 1.0f;
    /// 拟定人物走到门边的最大操作间隔时间
    public float maxInterval = 1.0f;
    /// <summary>
    /// Filled in seat order, so entry i goes with currentMissionGetOffList[i] until the last sort
    /// in StartWalkOff reorders that list.
    /// </summary>
    public List<BusSeatPosition> getOffSeatPositionList = new List<BusSeatPosition>();
    /// <summary>
    /// Entry i is paired with currentMissionGetOnList[i] after that list is sorted, and the seat's
    /// people field is set to that person.
    /// </summary>
    public List<BusSeatPosition> getOnSeatPositionList = new List<BusSeatPosition>();

    /// <summary>
    /// Each entry comes from GetTimeInfo as (door, walk time, delay, walk time plus delay).
    /// Boarders are captured before StartWalk adds the per-door waits to their delays.
    /// </summary>
    public List<Vector4> sortedWalkOnTimeList = new List<Vector4>();
    public List<Vector4> sortedWalkOffTimeList = new List<Vector4>();

    /// <summary>
    /// 拟定人物行走动画过长问题
    /// 取人物行走时间最长的任务 作为人物动画速度倍率的 计算
    /// </summary>
    public float maxAnimationLength = 10;
    /// 动画加速的限制
    /// x 为动画的最小速度倍率 随着人少慢速播放
    /// y 为动画的最大速度倍率 随着人多快速播放
    public Vector2 animationLimitSpeedScale = new Vector2(1, 1.2f);


    /// 人物上车下车的动画都会播放
    /// 当前Mission 的人员数
    public int totalMissionPeopleCount { get { return Mathf.Max(totalGetOnCount, totalGetOffCount); } }
    /// <summary>
    /// Starts at the InitLevel load and rises in Update each time a boarder's inBusSpace turns from
    /// false to true.
    /// </summary>
    public int totalGetOnCount;
    /// <summary>
    /// Rises in Update each time a leaver's inBusSpace turns from true to false.
    /// </summary>
    public int totalGetOffCount;
    /// <summary>
    /// When true, CheckFinishState holds the stop open until nobody in a queue is in an action
    /// state.
    /// </summary>
    public bool requireAllFinsishWalk;

    /// <summary>
    /// Net number carried, for example 12 boarded and 5 left gives "7".
    /// </summary>
    public string PeopleInfoStr
    {
        get
        {
            return (totalGetOnCount - totalGetOffCount) + string.Empty;
        }
    }
    /// <summary>
    /// Set by StartWalk and cleared by FinishWalk. While set, StartWalk and PlayVechileHit return
    /// early, and Update and SkipWalk act.
    /// </summary>
    public bool checkFinishActionFlag = false;
    /// <summary>
    /// When null, nobody is seated, boarding routes end at the door path's last point, and leavers
    /// are picked at random.
    /// </summary>
    public BusSeatManager seatManager;

    //刚开始载入塞满人上车 且不撞人
    void Start()
    {
        InitLevel();
    }

    /// <summary>
    /// 刚开始载入塞满人上车不撞人
    /// </summary>
    public void InitLevel()
    {
        GameDataEditor.GDEUserDataData mUser = Main.Sington().GetUserData();
        GameDataEditor.GDELevelDataData mLevel = Main.Sington().GetNowLevelData(mUser.nowlevel);

        // Zero or a negative count skips the whole set-up.
        int initPeopleCount = MultiSceneManage.GetSingle().nowScene.nowPeopleNumber;
        if (initPeopleCount > 0) {
            List<DancePeople> stus = new List<DancePeople>();
            for (int i = 0; i < initPeopleCount; i++)
            {
                DancePeople clone = Instantiate(PeoplePrefabLoader.GetSington().RandomDancePeoplePrefab());
                // Works on a copy with empty door paths removed, so the chosen path always has a
                // last point to stand on.
                List<PathInfo> temp = new List<PathInfo>();
                temp.AddRange(getInPathList);
                for (int j = 0; j < temp.Count; j++)
                {
                    if (temp[j].pathPoints.Count <= 0)
                    {
                        temp.RemoveAt(j);
                        j--;
                    }
                }
                // Range with ints excludes the top, so 0..Count*100-1 mod Count gives a door
                // index; with 3 paths that is 0..299 mod 3.
                PathInfo randomPath = temp[UnityEngine.Random.Range(0, temp.Count * 100) % temp.Count];
                Transform targetPoint = randomPath.pathPoints[randomPath.pathPoints.Count - 1];
                clone.transform.position = clone.GetGroundPosition(targetPoint.position);
                clone.transform.rotation = targetPoint.rotation;
                // A None state after GetOn makes InBusSpace treat these people as already inside.
                clone.preWalkingState = DancePeople.WalkingState.GetOn;
                clone.walkingState = DancePeople.WalkingState.None;
                stus.Add(clone);
            }

            SetStudentParent(stus, true);

            if (seatManager != null)
            {
                // The loop runs over the seats returned, so anyone without a seat stays at the end
                // of a door path.
                List<BusSeatPosition> seats = seatManager.GetSeatPositionList(true, initPeopleCount);
                for (int i = 0; i < seats.Count; i++)
                {
                    seats[i].people = stus[i];
                    // Falls back to the seat's own transform when no seated pose point is set.
                    Transform seatPostion = seats[i].seatedStatePotiion != null ? seats[i].seatedStatePotiion : seats[i].transform;
                    stus[i].transform.position = seatPostion.position;
                    stus[i].transform.rotation = seatPostion.rotation;
                    stus[i].SetIdleState(DancePeople.idleState.idleSit);
                    stus[i].PlaySeated(0);
                }
            }
            // Seated or not, everyone joins the passenger list and the boarding total, so
            // PeopleInfoStr starts at initPeopleCount.
            currentPeoplelist.AddRange(stus);
            totalGetOnCount += initPeopleCount;
        }
    }

    [ContextMenu("PlayVechileHit")]
    public void PlayVechileHit()
    {
        // No reaction plays during a stop, without a seat manager, or on an empty bus. Otherwise
        // the scream plays once and then each passenger reacts.
        if (checkFinishActionFlag)
            return;
        if (seatManager == null)
            return;
        if (currentPeoplelist.Count <= 0)
            return;
        MasterAudio.PlaySound("PeopleScream");
        for (int i = 0; i < currentPeoplelist.Count; i++)
        {
            currentPeoplelist[i].PlayVechileHit();
        }
    }

    /// <summary>
    /// 由task 模块调用， 开始上下车任务，
    /// 上车执行StartWalk 下车继续执行StartWalk
    /// </summary>
    /// <param name="targetNode"></param>
    public void StartWalk(GetOnBusNode targetNode)
    {
        // A GetOnAndOffBusNode on the same GameObject wins over the plain boarding node, and
        // StartWalkOn then reads its lists.
        getOnAndOffMission = targetNode.gameObject.GetComponent<GetOnAndOffBusNode>();
        if (getOnAndOffMission != null)
        {
            getOnMission = null;
        }
        else
        {
            getOnMission = targetNode;
        }
        getOffMission = null;
        StartWalk();
    }
    public void StartWalk(GetOffBusNode targetNode)
    {
        getOnMission = null;
        getOffMission = targetNode;
        getOnAndOffMission = null;
        StartWalk();
    }
    [ContextMenu("StartWalk")]
    public void StartWalk()
    {
        // Blocks a second start until FinishWalk has run.
        if (checkFinishActionFlag)
            return;
        currentMissionGetOnList.Clear();
        getOnSeatPositionList.Clear();
        currentMissionGetOffList.Clear();
        getOffSeatPositionList.Clear();

        checkFinishActionFlag = true;

        // The third argument makes the delay count in unscaled time, and the id lets the call be
        // found and killed by name.
        DOVirtual.DelayedCall(1, () => { 
        CarParkGameRule.single.ToggleSkipButton(true);
        },true).SetId("ToggleSkipButton");

        UITween.ShowTween("OpenBusDoor");

        // Player control, the car's physics and the countdown are all paused for the stop;
        // FinishWalk restores them.
        CarParkGameRule.single.CarControl = false;
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = true;
        CarParkGameRule.single.decreaseTime = false;
        CarParkGameRule.single.ChangeGetOnBusCamera();
        SoundsStmosphere.Instance.OpenBusDoor();


        Debug.Log("start walk off--->" + Time.unscaledTime);

        // Leavers are built first for two reasons. StartWalkOff removes them from
        // currentPeoplelist before StartWalkOn adds the new boarders. The boarders' door waits are
        // also computed from the leavers' finished times.
        StartWalkOff();
        // The scale comes from each route's walk time plus the delay already set, and it is then
        // written to every person in the queue.
        ClampAnimationLenght(currentMissionGetOffList);
        sortedWalkOffTimeList.Clear();
        for (int i = 0; i < currentMissionGetOffList.Count; i++)
        {
            sortedWalkOffTimeList.Add(GetTimeInfo(currentMissionGetOffList[i]));
            currentMissionGetOffList[i].gameObject.SetActive(true);
        }

        Debug.Log("start walk off--->" + Time.unscaledTime);

        StartWalkOn();
        ClampAnimationLenght(currentMissionGetOnList);
        sortedWalkOnTimeList.Clear();

        for (int i = 0; i < currentMissionGetOnList.Count; i++)
        {
            sortedWalkOnTimeList.Add(GetTimeInfo(currentMissionGetOnList[i]));
            currentMissionGetOnList[i].gameObject.SetActive(true);
        }

        // Example with doorGetOnGetOffMinInterval 3: door 0 leavers end at 4.2 and door 1 has
        // none. RequireGetOffFirstInSameDoor gives waits [7.2, 0]. RequireGetOffAllTheDoor first
        // raises both to 4.2, giving [7.2, 7.2].
        if (doorGetOnGetOffLimit != DoorGetOnGetOffLimit.ActionInSameTime)
        {
            List<float> doorDelayTimes = GetDoorDelayTimeList(getOffPathList, currentMissionGetOffList);
            if (doorGetOnGetOffLimit == DoorGetOnGetOffLimit.RequireGetOffAllTheDoor)
            {
                float maxvalue = Mathf.Max(doorDelayTimes.ToArray());
                for (int i = 0; i < doorDelayTimes.Count; i++)
                {
                    doorDelayTimes[i] = maxvalue;
                }
            }

            for (int i = 0; i < doorDelayTimes.Count; i++)
            {
                // A door with no leavers keeps a wait of zero and gets no extra interval.
                if (doorDelayTimes[i] > 0)
                    doorDelayTimes[i] += doorGetOnGetOffMinInterval;
            }

            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                // Added after CaculateWalkDelayTime has scaled the delays, so this wait is not
                // multiplied by SpeedScale.
                currentMissionGetOnList[i].delayTime += doorDelayTimes[currentMissionGetOnList[i].doorIndex];
            }
        }
    }


    /// <summary>
    /// Returns one slot per door path, holding the latest walktime plus delayTime of anyone at that
    /// door, or 0 if nobody uses it. Every doorIndex must fall within the path list.
    /// </summary>
    static List<float> GetDoorDelayTimeList(List<PathInfo> doorPathList, List<DancePeople> actionPeopleList)
    {
        List<float> doorDelayTimes = new List<float>();
        for (int i = 0; i < doorPathList.Count; i++)
        {
            doorDelayTimes.Add(0);
        }
        for (int i = 0; i < actionPeopleList.Count; i++)
        {
            DancePeople temp = actionPeopleList[i];
            doorDelayTimes[actionPeopleList[i].doorIndex] = Mathf.Max(doorDelayTimes[temp.doorIndex], temp.walktime + temp.delayTime);
        }
        return doorDelayTimes;
    }

    void ClampAnimationLenght(List<DancePeople> actionList)
    {
        // For an empty list, MinValue divided by the length is negative and clamps to the minimum
        // scale.
        float walktimeMax = Single.MinValue;
        for (int i = 0; i < actionList.Count; i++)
        {
            float walktime = actionList[i].CaculateWalkTime(actionList[i].walkPoints);
            walktimeMax = Mathf.Max(walktimeMax, walktime + actionList[i].delayTime);
        }
        // Example with maxAnimationLength 10 and limits (1, 1.2): a longest time of 15 gives 1.5,
        // clamped to 1.2, and 6 gives 0.6, clamped to 1.
        float speedScale = Mathf.Clamp(walktimeMax / maxAnimationLength, animationLimitSpeedScale.x, animationLimitSpeedScale.y);
        for (int i = 0; i < actionList.Count; i++)
        {
            actionList[i].SpeedScale = speedScale;
        }
    }



    private void StartWalkOn()
    {
        currentMissionGetOnList.Clear();
        getOnSeatPositionList.Clear();

        int number = 0;
        List<DancePeople> targetPeoples = new List<DancePeople>();
        PeoplePositions peoplePositions = null;

        if (getOnMission != null)
        {
            // The count only decides whether boarding happens at all; the whole getInList is
            // taken.
            number = getOnMission.waitPeopleCount;
            targetPeoples.AddRange(getOnMission.getInList);
            peoplePositions = getOnMission.peoplePositions;
        }
        else if (getOnAndOffMission != null)
        {
            number = getOnAndOffMission.waitPeopleCount;
            targetPeoples.AddRange(getOnAndOffMission.getInList);
            peoplePositions = getOnAndOffMission.peoplePositions;
        }
        if (number > 0)
        {
            currentMissionGetOnList.AddRange(targetPeoples);
            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                // Each boarder's door is the one whose boarding path starts nearest to where the
                // person stands.
                currentMissionGetOnList[i].doorIndex = this.GetDoorIndex(true, currentMissionGetOnList[i].transform);
            }
            if (seatManager != null)
            {
                // Passed by ref, so the seat manager may replace or reorder the boarding list.
                getOnSeatPositionList = seatManager.GetWalkOnSeatPositionList(ref currentMissionGetOnList);
            }
            currentPeoplelist.AddRange(currentMissionGetOnList);
            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                // First pass: people on the bus's left get that door's reverse lead-in before the
                // door path. Walk time is measured over this route from where they stand, and
                // WalkToTarget stores the route in walkPoints for the second pass.
                List<Transform> reverseInitPoints = new List<Transform>();
                int reverseSkipTemp = -1;
                if (CheckLeftOfBus(currentMissionGetOnList[i].transform))
                {
                    reverseInitPoints.AddRange(getInInverseInitPathList[currentMissionGetOnList[i].doorIndex].pathPoints);
                    reverseSkipTemp = inverseSkipCount;
                }
                reverseInitPoints.AddRange(GetPath(true, currentMissionGetOnList[i], peoplePositions));
                //行走时间
                currentMissionGetOnList[i].walktime = currentMissionGetOnList[i].CaculateWalkTime(reverseInitPoints.ToArray(), currentMissionGetOnList[i].transform);
                currentMissionGetOnList[i].WalkToTarget(reverseInitPoints, DancePeople.WalkingState.GetOn, 100f, reverseSkipTemp);
            }
            //排序
            SortStudentOrder(ref currentMissionGetOnList, getOnPathSortOrder);
            //重新计算路径
            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                // Second pass: the stored route plus the seat's own path. Walk time is not
                // measured again, so the seat leg is left out of it.
                List<Transform> paths = new List<Transform>();
                int reverseSkipTemp = -1;
                if (CheckLeftOfBus(currentMissionGetOnList[i].transform))
                {
                    reverseSkipTemp = inverseSkipCount;
                }
                paths.AddRange(currentMissionGetOnList[i].walkPoints);
                if (seatManager != null)
                {
                    paths.AddRange(getOnSeatPositionList[i].getOnPath);
                    getOnSeatPositionList[i].people = currentMissionGetOnList[i];
                }
                currentMissionGetOnList[i].WalkToTarget(paths, DancePeople.WalkingState.GetOn, 100f, reverseSkipTemp);
            }
            CaculateWalkDelayTime(currentMissionGetOnList);
        }
        // Boarders are parented to the bus straight away, while still outside.
        SetStudentParent(currentMissionGetOnList, true);
    }
    private void StartWalkOff()
    {
        currentMissionGetOffList.Clear();
        getOffSeatPositionList.Clear();
        int number = 0;
        PeoplePositions peoplePositions = null;
        if (getOffMission != null)
        {
            number = getOffMission.peopleNumber;
            peoplePositions = getOffMission.peoplePositions;
        }
        else if (getOnAndOffMission != null)
        {
            number = getOnAndOffMission.getOffPeopleNumber;
            peoplePositions = getOnAndOffMission.peoplePositions;
        }
        if (number > 0)
        {
            // Seats chosen by the seat manager decide who leaves, and each leaver takes that
            // seat's door. Without seats, leavers are picked at random and given their nearest
            // exit door.
            if (seatManager != null)
            {
                getOffSeatPositionList = seatManager.GetWalkOffSeatPositionList(number);
            }
            if (getOffSeatPositionList.Count > 0)
            {
                for (int i = 0; i < getOffSeatPositionList.Count; i++)
                {
                    currentMissionGetOffList.Add(getOffSeatPositionList[i].people);
                    currentPeoplelist.Remove(getOffSeatPositionList[i].people);
                    getOffSeatPositionList[i].people.doorIndex = getOffSeatPositionList[i].getOffDoorIndex;
                }
            }
            else
            {
                currentMissionGetOffList.AddRange(RandomGetOffPeople(number));
                for (int i = 0; i < currentMissionGetOffList.Count; i++)
                {
                    currentMissionGetOffList[i].doorIndex = this.GetDoorIndex(false, currentMissionGetOffList[i].transform);
                }
            }

            // Each route is the door's exit path, then the reverse path if the drop-off point is
            // on the left, then the drop-off point itself.
            for (int i = 0; i < currentMissionGetOffList.Count; i++)
            {
                List<Transform> forwardPoints = new List<Transform>();
                forwardPoints.AddRange(GetPath(false, currentMissionGetOffList[i], peoplePositions));
                //行走时间
                currentMissionGetOffList[i].walktime = currentMissionGetOffList[i].CaculateWalkTime(forwardPoints.ToArray());
                currentMissionGetOffList[i].WalkToTarget(forwardPoints, DancePeople.WalkingState.GetOff);
            }
            // With seats, sorting works on a copy so that currentMissionGetOffList stays aligned
            // with getOffSeatPositionList. Without seats, sorting reorders the list itself.
            List<DancePeople> sorttemp = null;
            if (seatManager != null)
            {
                sorttemp = new List<DancePeople>();
                sorttemp.AddRange(currentMissionGetOffList);
            }
            else
            {
                sorttemp = currentMissionGetOffList;
            }
            //排序
            SortStudentOrder(ref sorttemp, getOffPathSortOrder);
            

            if (seatManager != null)
            {
                // The outdoor routes are copied in sorted order. Leaver i then gets seat i's aisle
                // path followed by the outdoor route of the person ranked i, with walk time
                // counted over the aisle path only.
                List<List<Transform>> pathTemp = new List<List<Transform>>();
                for (int i = 0; i < sorttemp.Count; i++)
                {
                    List<Transform> pointList = new List<Transform>();
                    pointList.AddRange(sorttemp[i].walkPoints);
                    pathTemp.Add(pointList);
                }
                for (int i = 0; i < currentMissionGetOffList.Count; i++)
                {
                    //重新计算路径
                    List<Transform> paths = new List<Transform>();
                    paths.AddRange(getOffSeatPositionList[i].getOffPath);
                    // The seat is freed as its passenger starts walking.
                    getOffSeatPositionList[i].people = null;
                    currentMissionGetOffList[i].walktime = currentMissionGetOffList[i].CaculateWalkTime(paths.ToArray());
                    paths.AddRange(pathTemp[i]);
                    currentMissionGetOffList[i].WalkToTarget(paths, DancePeople.WalkingState.GetOff);
                }
                // The final order uses the seat manager's own sort direction, and that order is
                // the one the delays are built from.
                SortStudentOrder(ref currentMissionGetOffList, seatManager.getOffPathSortOrder);
            }
            CaculateWalkDelayTime(currentMissionGetOffList);
        }

        //记录下车人员
        if (getOffMission != null)
        {
            // The node's getOutList is replaced with this stop's leavers.
            getOffMission.getOutList.Clear();
            getOffMission.getOutList.AddRange(currentMissionGetOffList);
        }
        else if (getOnAndOffMission != null)
        {
            getOnAndOffMission.getOutList.Clear();
            getOnAndOffMission.getOutList.AddRange(currentMissionGetOffList);
        }
        SetStudentParent(currentMissionGetOffList, false);
    }

    /// <summary>
    /// Expects the list grouped by door. The first person at each door starts at 0.01. Each
    /// follower starts at overTime + minInterval, kept between 0.01 and the previous person's delay
    /// + maxInterval. Example with both intervals at 1: previous walk 5, delay 0.01, own walk 4
    /// gives 2.01, clamped to 1.01. An own walk of 6 gives 0.01.
    /// </summary>
    private void CaculateWalkDelayTime(List<DancePeople> actionList)
    {
        int lastDoorIndex = -1;
        for (int i = 0; i < actionList.Count; i++)
        {
            if (i == 0)
            {
                actionList[i].delayTime = 0.01f;
                lastDoorIndex = actionList[i].doorIndex;
            }
            else if (actionList[i].doorIndex != lastDoorIndex)
            {
                actionList[i].delayTime = 0.01f;
                lastDoorIndex = actionList[i].doorIndex;
            }
            else
            {
                float overTime = actionList[i - 1].walktime + actionList[i - 1].delayTime - actionList[i].walktime;
                actionList[i].delayTime = Mathf.Clamp(overTime + minInterval, 0.01f, actionList[i - 1].delayTime + maxInterval);
            }
        }
        for (int i = 0; i < actionList.Count; i++)
        {
            // Delays are stretched by each person's current SpeedScale.
            actionList[i].delayTime *= actionList[i].SpeedScale;
        }
    }

    public void SortStudentOrder(ref List<DancePeople> peopleList, PathSortOrder targetOrder)
    {
        // The enum's values 1 and -1 are used directly as the sign.
        int sortOrderSign = (int)targetOrder;
        peopleList.Sort((DancePeople a, DancePeople b) => { return OrderCompare(sortOrderSign, a, b); });
    }

    static int OrderCompare(int sortOrderSign, DancePeople a, DancePeople b)
    {
        // Door index is always ascending. Within a door, walk times compare in whole hundredths,
        // so 2.345 and 2.349 tie, and List.Sort may leave tied people in either order.
        return a.doorIndex == b.doorIndex ? sortOrderSign * ((int)(a.walktime * 100) - (int)(b.walktime * 100)) : (a.doorIndex - b.doorIndex);
    }

    /// <summary>
    /// 重置角色的parent
    /// </summary>
    /// <param name="peopleList"></param>
    /// <param name="getOnFlag">true 进入巴士 false 下车</param>
    public void SetStudentParent(List<DancePeople> peopleList, bool getOnFlag)
    {
        for (int i = 0; i < peopleList.Count; i++)
        {
            SetStudentParent(peopleList[i], getOnFlag);
        }
    }

    public void SetStudentParent(DancePeople people, bool getOnFlag)
    {
        if (getOnFlag)
        {
            // The parent is looked up once and then reused: an inspector value first, then the
            // seat manager, then the player's car.
            if (vehiclePeopleParent == null && seatManager != null)
            {
                vehiclePeopleParent = seatManager.transform;
            }
            if (vehiclePeopleParent == null)
            {
                vehiclePeopleParent = CarParkGameRule.single.userCar.transform;
            }
            people.transform.SetParent(vehiclePeopleParent);
        }
        else
        {
            // With no stop node set, a leaver's parent is left unchanged.
            if (getOffMission != null)
            {
                people.transform.SetParent(getOffMission.transform);
            }
            else if (getOnAndOffMission != null)
            {
                people.transform.SetParent(getOnAndOffMission.transform);
            }
        }
    }

    public Transform vehiclePeopleParent;

    private bool CheckLeftOfBus(Transform targetPosition)
    {
        // Negative local x in the bus's own space counts as the left side.
        return (transform.InverseTransformPoint(targetPosition.position).x) < 0;
    }

    public void FinishWalk()
    {
        checkFinishActionFlag = false;
        // The false argument makes this delay follow scaled time.
        DOVirtual.DelayedCall(1,()=> { 
            UITween.HideTween("OpenBusDoor");
        },false);
        CarParkGameRule.single.CarControl = true;
        CarParkGameRule.single.ToggleSkipButton(false);
        // The clock runs again only outside sandbox mode, where it counts down.
        CarParkGameRule.single.decreaseTime = !CarParkGameRule.single.isSandBoxMode;
        CarParkGameRule.single.ResetCamera();
        SoundsStmosphere.Instance.CloseBusDoor();
        // Every stop type frees the car's rigidbody, kinematic since StartWalk.
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = false;

        if (getOnMission != null)
        {
            getOnMission.MissionComplete();
        }
        else if (getOffMission != null)
        {
            getOffMission.MissionComplete();
        }
        else if (getOnAndOffMission != null)
        {
            getOnAndOffMission.MissionComplete();
        }

        getOnMission = null;
        getOffMission = null;
        getOnAndOffMission = null;
    }

    public void SkipWalk()
    {

        if (!checkFinishActionFlag)
            return;
        // People still in an action state are fast-forwarded. Update still detects the finish as
        // usual.
        for (int i = 0; i < currentMissionGetOnList.Count; i++)
        {
            if (currentMissionGetOnList[i].InActionState())
            {
                currentMissionGetOnList[i].SkipWalk();
            }
        }
        for (int i = 0; i < currentMissionGetOffList.Count; i++)
        {
            if (currentMissionGetOffList[i].InActionState())
            {
                currentMissionGetOffList[i].SkipWalk();
            }
        }
    }

    public Vector4 GetTimeInfo(DancePeople people)
    {
        // Example: walk 3.456 and delay 1.2 give (door, 3.45, 1.2, 4.65).
        Vector4 result = new Vector4(people.doorIndex, GetFormatFloat(people.walktime), GetFormatFloat(people.delayTime), 0);
        result.w = result.z + result.y;
        return result;
    }

    public float GetFormatFloat(float value)
    {
        // Truncates toward zero to two decimals: 2.349 becomes 2.34, and -0.015 becomes -0.01.
        return (int)(value * 100) / 100.0f;
    }

    //路径获得方式 4种情况
    //1根据门的位置选择路径
    //2排序人物次序
    //3上下车地点拟定 自由或者zone
    //生成路径方式
    //参考巴士的位置 生成与其平行的路线 忽略障碍物碰撞
    //参考方式 车门 和 车厢
    public List<Transform> GetPath(bool getInFlag, DancePeople targetPeople, PeoplePositions positions)
    {
        List<Transform> result = new List<Transform>();
        if (getInFlag)
        {
            // Boarding returns only the door path; StartWalkOn adds the left-side lead-in in front
            // of it.
            result.AddRange(getInPathList[targetPeople.doorIndex].pathPoints);
        }
        else
        {
            result.AddRange(getOffPathList[targetPeople.doorIndex].pathPoints);
            Transform randomPositionTransform = null;
            List<Transform> tempList = new List<Transform>();
            // A copy is filtered so the node's list of free spots is untouched. Only spots whose
            // nearest exit door is this person's door are kept.
            tempList.AddRange(positions.emptyGetOffPosition);
            for (int i = 0; i < tempList.Count; i++)
            {
                if (GetDoorIndex(getInFlag, tempList[i]) != targetPeople.doorIndex)
                {
                    tempList.RemoveAt(i);
                    i--;
                }
            }
            if (tempList.Count == 0)
            {
                // When no free spot matches this door, any drop-off spot is taken and none is
                // marked as used.
                randomPositionTransform = positions.RandomGetOffPosition();
            }
            else
            {
                randomPositionTransform = tempList[positions.RandomEmptyIndex(tempList)];
                // The chosen spot moves from the empty list to the used list, so later leavers in
                // this stop can't pick it.
                positions.UsePosiiton(randomPositionTransform, ref positions.emptyGetOffPosition, ref positions.usedGetOffPositionList);
            }
            if (CheckLeftOfBus(randomPositionTransform))
            {
                result.AddRange(getOffInverseInitPathList[targetPeople.doorIndex].pathPoints);
            }
            result.Add(randomPositionTransform);
        }

        return result;
    }

    public int GetDoorIndex(bool getInFlag, Transform targetPoint)
    {
        return GetDoorIndex(getInFlag ? getInPathList : getOffPathList, targetPoint);
    }

    /// <summary>
    /// Returns the door whose first path point is nearest in the horizontal plane. Empty paths are
    /// skipped, ties keep the lower index, and -1 is returned when no path has points.
    /// </summary>
    public static int GetDoorIndex(List<PathInfo> doorPathList, Transform targetPoint)
    {
        int resultDoor = -1;
        float minDistance = float.MaxValue;
        Vector3 delta = Vector3.one;
        for (int i = 0; i < doorPathList.Count; i++)
        {
            if (doorPathList[i].pathPoints.Count > 0)
            {
                delta = targetPoint.position - doorPathList[i].pathPoints[0].position;
                delta.y = 0;
                if (delta.magnitude < minDistance)
                {
                    resultDoor = i;
                    minDistance = delta.magnitude;
                }
            }
        }
        return resultDoor;
    }

    public int PassagerNumber()
    {
        int count = 0;
        for (int i = 0; i < currentPeoplelist.Count; i++)
        {
            // Unity's overloaded null check also skips entries whose objects have been destroyed.
            if (currentPeoplelist[i] != null)
            {
                count++;
            }
        }
        return count;
    }

    public bool InBusSpace(DancePeople people)
    {
        bool result = false;
        float delta = 0;
        // Three cases. Someone resting after boarding is inside. A walking boarder is inside once
        // within thresholdValue of the door point. A walking leaver is inside while at least
        // thresholdValue away from it. Any other state reports false.
        if (people.walkingState == DancePeople.WalkingState.None && people.preWalkingState == DancePeople.WalkingState.GetOn)
        {
            result = true;
        }
        if (!result && people.walkingState != DancePeople.WalkingState.None)
        {
            delta = float.MaxValue;
            if (people.walkingState == DancePeople.WalkingState.GetOn)
            {
                delta = people.GetDistanceOffset(inDoorPositionList[people.doorIndex]);
                if (delta <= people.thresholdValue)
                {
                    result = true;
                }
            }
            else if (people.walkingState == DancePeople.WalkingState.GetOff)
            {
                delta = people.GetDistanceOffset(outDoorPositionList[people.doorIndex]);
                if (delta >= people.thresholdValue)
                {
                    result = true;
                }
            }
        }
        // Stored on the person so that Update can compare the previous and new values and count
        // each change.
        people.inBusSpace = result;
        return result;
    }


    //检测是否有人在走动
    public void Update()
    {
        if (checkFinishActionFlag)
        {
            // Tracking and finishing only run while at least one queue has people in it.
            if (currentMissionGetOnList.Count > 0 || currentMissionGetOffList.Count > 0)
            {
                if (currentMissionGetOnList.Count > 0)
                {
                    for (int i = 0; i < currentMissionGetOnList.Count; i++)
                    {
                        bool wasInBus = currentMissionGetOnList[i].inBusSpace;
                        InBusSpace(currentMissionGetOnList[i]);
                        if (!wasInBus && currentMissionGetOnList[i].inBusSpace)
                        {
                            totalGetOnCount++;
                        }
                    }
                }

                if (currentMissionGetOffList.Count > 0)
                {
                    for (int i = 0; i < currentMissionGetOffList.Count; i++)
                    {
                        bool wasInBus = currentMissionGetOffList[i].inBusSpace;
                        InBusSpace(currentMissionGetOffList[i]);

                        if (wasInBus && !currentMissionGetOffList[i].inBusSpace)
                        {
                            totalGetOffCount++;
                        }
                    }
                }


                if (currentMissionGetOnList.Count > 0)
                {
                    // Both queues that have people must pass before the stop finishes.
                    if (!CheckFinishState(currentMissionGetOnList, true))
                        return;
                }
                if (currentMissionGetOffList.Count > 0)
                {
                    if (!CheckFinishState(currentMissionGetOffList, false))
                        return;
                }
                FinishWalk();

            }
        }
    }

    private bool CheckFinishState(List<DancePeople> actionList, bool getOnFlag)
    {
        // inActionPeople ends up holding the last person in the list who blocked the finish, or
        // null if none did.
        inActionPeople = null;
        bool result = true;
        int passedCount = 0;
        for (int i = 0; i < actionList.Count; i++)
        {
            bool tempState = actionList[i].inBusSpace;
            if (requireAllFinsishWalk && actionList[i].InActionState())
            {
                inActionPeople = actionList[i];
                result = false;
            }
            else if (getOnFlag != tempState)
            {
                inActionPeople = actionList[i];
                result = false;
            }
            if (!actionList[i].InActionState())
            {
                passedCount++;
            }
        }
        // 如果是乘客上车 如果没有全部人都就位 其中至少一个人走到巴士内部即返回true
        if (getOnFlag && !requireAllFinsishWalk && passedCount < 1)
        {
            result = false;
        }
        return result;
    }

    public List<DancePeople> RandomGetOffPeople(int count)
    {
        // A count of zero or less, or one above the passenger total, takes every passenger.
        if (count <= 0 || count > currentPeoplelist.Count)
            count = currentPeoplelist.Count;
        List<DancePeople> targetStudent = new List<DancePeople>();
        if (currentPeoplelist.Count > 0)
        {
            DancePeople temp;

            for (int i = 0; i < count; i++)
            {
                // Each pick is removed from currentPeoplelist at once, so nobody is chosen twice.
                temp = currentPeoplelist[UnityEngine.Random.Range(0, currentPeoplelist.Count * 100) % currentPeoplelist.Count];
                currentPeoplelist.Remove(temp);
                targetStudent.Add(temp);
            }

        }
        return targetStudent;
    }

    /// <summary>
    /// The values are used as the sign multiplier in OrderCompare.
    /// </summary>
    public enum PathSortOrder
    {
        Ascending = 1,
        Descending = -1,
    }

    /// <summary>
    /// 有门对应的路径 对应相应的门
    /// </summary>
    [Serializable]
    public class PathInfo
    {
        public string name = string.Empty;
        /// 路径锚点 路径经过的点
        public List<Transform> pathPoints = new List<Transform>();
    }

    /// <summary>
    /// ActionInSameTime lets boarders start with no wait. RequireGetOffFirstInSameDoor delays
    /// boarders until the leavers at their own door finish. RequireGetOffAllTheDoor makes every
    /// door wait for the slowest leaver.
    /// </summary>
    public enum DoorGetOnGetOffLimit
    {
        ActionInSameTime = 0,
        RequireGetOffFirstInSameDoor = 1,
        RequireGetOffAllTheDoor = 2,
    }
}
