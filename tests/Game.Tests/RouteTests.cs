using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RouteTests
{
    [Fact]
    public void Scratch()
    {
        Player.Reset();
        GameObject bus = (GameObject)Object.Instantiate(Resources.Load("Bus/Bus01"));
        GameObject lvl = (GameObject)Object.Instantiate(Resources.Load("Level/Level_SandBoxMode_scene1"));
        PeoplePrefabLoader l = PeoplePrefabLoader.GetSington();
        Player.Frame();
        BusRoadInfo r = bus.GetComponentInChildren<BusRoadInfo>();
        Assert.Equal(2, r.getInPathList.Count);
        Assert.Equal("I0", r.getInPathList[0].pathPoints[1].name);
        Assert.Equal(6, r.seatManager.GetSeatPositionList(true, -1).Count);
        Assert.Equal(MiniMapPoint.MiniPointType.Player, bus.GetComponent<MiniMapPoint>().type);
        Assert.Equal(3, lvl.GetComponentsInChildren<BusMissionItem>().Length);
        Assert.Equal(4, l.dancePeoplePrefabList_Student.Count);
        Assert.NotNull(Resources.Load("Tip2"));
        Assert.NotNull(Resources.Load("IngameTip2"));
    }
}
