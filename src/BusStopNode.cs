using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stop the bus serves. Arm makes it wait for the bus: the walk (BusRoadInfo.StartWalk) starts at once, or when the
/// bus ("ParkCube") enters this object's trigger, or when a MissionTrigger calls MissionStart. BusRoadInfo.FinishWalk
/// then calls MissionComplete, which calls back once.
/// </summary>
public abstract class BusStopNode : MissionItem
{
    public PeoplePositions peoplePositions;
    public bool waitBus;
    Action onDone;

    public override void MissionInit()
    {
        if (string.IsNullOrEmpty(nodeName))
        {
            nodeName = gameObject.name;
        }
        if (peoplePositions == null)
        {
            peoplePositions = GetComponentInChildren<PeoplePositions>();
        }
        base.MissionInit();
    }

    public void Arm(Action done, bool atOnce)
    {
        onDone = done;
        waitBus = true;
        if (atOnce)
        {
            MissionStart();
        }
    }

    public override void MissionStart()
    {
        if (!waitBus)
        {
            return;
        }
        BeforeWalk();
        base.MissionStart();
        if (BusMissionManage.StartStopWalk(this, StartWalk))
        {
            waitBus = false;
        }
    }

    protected abstract void BeforeWalk();

    /// <summary>
    /// Marks the stop as running without starting a walk.
    /// </summary>
    protected void MarkRunning()
    {
        base.MissionStart();
    }

    protected abstract void StartWalk(BusRoadInfo bus);

    void OnTriggerEnter(Collider other)
    {
        if (waitBus && other != null && other.gameObject.name == "ParkCube")
        {
            MissionStart();
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
        waitBus = false;
        AfterWalk();
        Action done = onDone;
        onDone = null;
        if (done != null)
        {
            done();
        }
    }

    protected abstract void AfterWalk();

    public override void MissionReset()
    {
        waitBus = false;
        onDone = null;
        base.MissionReset();
    }

    /// <summary>
    /// Drop-off: no more than the free spots; the people who got off go away waitResetTime seconds after the walk.
    /// </summary>
    protected int LimitGetOff(int count)
    {
        int spots = peoplePositions != null ? peoplePositions.emptyGetOffPosition.Count : 0;
        if (count <= spots)
        {
            return count;
        }
        Debug.Log(nodeName + ": only " + spots + " drop-off spot(s)");
        return spots;
    }

    protected void ClearGetOutLater()
    {
        CancelInvoke("ClearGetOut");
        Invoke("ClearGetOut", waitResetTime);
    }

    protected void RemoveGotOff(List<DancePeople> getOutList)
    {
        CancelInvoke("ClearGetOut");
        BusMissionManage.RemovePeople(getOutList);
        if (peoplePositions != null)
        {
            BusMissionManage.FreeSpots(peoplePositions.emptyGetOffPosition, peoplePositions.usedGetOffPositionList);
        }
    }
}
