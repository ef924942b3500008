using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void CoinRewardWithoutAnimationAddsMoneyThatAFreshReadKeeps()
    {
        Player.Reset();
        int before = Main.Sington().GetUserData().money;
        RewardResponses rewards = new GameObject("Rewards").AddComponent<RewardResponses>();
        rewards.CoinReward(250);
        Assert.Equal(before + 250, Main.Sington().GetUserData().money);
        GDEUserDataData fresh = Main.Sington().GetUserData();
        Assert.Equal(before + 250, fresh.money);
    }

    [Fact]
    public void FreeModeUnlocksOnceTheStarsReachTheNeedAndStaysUnlocked()
    {
        Player.Reset();
        ModeInfo mode = ModeInfo.GetSington();
        Assert.False(mode.UnlockFreeMode());
        for (int i = 0; i < GameConfiguration.NeedUnlockStar; i++)
            Main.Sington().GetNowLevelData(i % 65).nowStars += 1;
        Assert.True(mode.UnlockFreeMode());
        for (int i = 0; i < 65; i++)
            Main.Sington().GetNowLevelData(i).nowStars = 0;
        Assert.True(mode.UnlockFreeMode());
    }

    // A stop where people get off and on: the bus gives each boarder its wait for the door after handing it its walk.
    [Fact]
    public void BoardersStandStillForTheWaitTheBusGaveAfterTheirWalk()
    {
        Scenes.Start("ingame");
        Player.Run(2.5f);
        MapSelectCreater.single.mappingBtns.Find(r => r.name == "Market").OnClick();
        CarParkGameRule.single.uiCtrl.goNextSationEvent();
        BusRoadInfo bus = CarParkGameRule.single.busRoadInfo;
        for (int i = 0; i < 2000 && bus.checkFinishActionFlag; i++)
            Player.Frame();
        GameObject stop = BusMissionManage.single.stations[2].GetComponentInChildren<GetOnAndOffBusNode>().gameObject;
        Player.Enter(stop, CarParkGameRule.single.userCar.transform.Find("ParkCube").gameObject);
        DancePeople last = bus.currentMissionGetOnList.OrderBy(p => p.delayTime).Last();
        Vector3 spot = last.transform.position;
        Assert.True(last.delayTime > 1f);
        Player.Run(last.delayTime - 0.1f);
        Assert.Equal(spot, last.transform.position);
        Player.Run(0.2f);
        Assert.NotEqual(spot, last.transform.position);
    }
}
