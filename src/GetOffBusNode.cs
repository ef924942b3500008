using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drop-off stop. StartGetOff arms it (see BusStopNode): BusRoadInfo.StartWalk(this) lets peopleNumber passengers off
/// to the spots of peoplePositions. The people who got off (getOutList) go away waitResetTime seconds later, freeing
/// their spots.
/// </summary>
public class GetOffBusNode : BusStopNode
{
    public int peopleNumber = 3;
    public List<DancePeople> getOutList = new List<DancePeople>();

    public void StartGetOff(Action done, bool atOnce)
    {
        Arm(done, atOnce);
    }

    protected override void BeforeWalk()
    {
        ClearGetOut();
        peopleNumber = LimitGetOff(peopleNumber);
    }

    protected override void StartWalk(BusRoadInfo bus)
    {
        bus.StartWalk(this);
    }

    protected override void AfterWalk()
    {
        ClearGetOutLater();
    }

    void ClearGetOut()
    {
        RemoveGotOff(getOutList);
    }
}
