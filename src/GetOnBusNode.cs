using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boarding stop. WaitGetOn places waitPeopleCount passengers (from PeoplePrefabLoader) on the spots of
/// peoplePositions. StartGetOn arms it (see BusStopNode) for the boarding walk; when it is done the boarded people
/// leave getInList.
/// </summary>
public class GetOnBusNode : BusStopNode
{
    public int waitPeopleCount = 3;
    public List<DancePeople> getInList = new List<DancePeople>();

    /// <summary>
    /// The stop becomes active: passengers appear on the free spots (unless some are still waiting here).
    /// </summary>
    public void WaitGetOn()
    {
        MarkRunning();
        getInList.RemoveAll(p => p == null);
        if (getInList.Count > 0 || peoplePositions == null)
        {
            return;
        }
        BusMissionManage.FreeSpots(peoplePositions.emptyGetInPosition, peoplePositions.usedGetInPositionList);
        for (int i = 0; i < waitPeopleCount; i++)
        {
            Transform spot = peoplePositions.RandomGetInPosition();
            if (spot == null)
            {
                break;
            }
            DancePeople people = Instantiate(PeoplePrefabLoader.GetSington().RandomDancePeoplePrefab());
            people.transform.SetParent(transform);
            people.transform.position = people.GetGroundPosition(spot.position);
            people.transform.rotation = spot.rotation;
            people.gameObject.SetActive(true);
            getInList.Add(people);
        }
        Debug.Log(nodeName + ": " + getInList.Count + " passenger(s) waiting");
    }

    public bool HasWaitingPeople()
    {
        getInList.RemoveAll(p => p == null);
        return waitPeopleCount > 0 && getInList.Count > 0;
    }

    public void StartGetOn(Action done, bool atOnce)
    {
        Arm(done, atOnce);
    }

    protected override void BeforeWalk()
    {
    }

    protected override void StartWalk(BusRoadInfo bus)
    {
        bus.StartWalk(this);
    }

    protected override void AfterWalk()
    {
        BusRoadInfo bus = CarParkGameRule.single != null ? CarParkGameRule.single.busRoadInfo : null;
        if (bus != null)
        {
            getInList.RemoveAll(p => p == null || bus.currentMissionGetOnList.Contains(p));
        }
    }
}
