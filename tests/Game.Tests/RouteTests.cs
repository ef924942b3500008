/*
 * Drives the bus game through xUnit facts. Begin loads the in-game scene with a chosen number of
 * seated passengers. The station map then picks a stop, and goNextSationEvent starts boarding.
 * Arrive puts the bus onto a stop's trigger so that alighting and completion run. Player steps
 * frames and raises fake trigger enters and exits. RunUntil and Row are shared with WorldTests.
 * Station numbers passed to Node are 1-based.
 */
using Func = System.Func<bool>;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RouteTests
{
    /// <summary>
    /// These shortcuts re-read the singletons on every use, so they follow whichever scene the last
    /// Begin or Scenes.Start loaded.
    /// </summary>
    static CarParkGameRule Rule { get { return CarParkGameRule.single; } }
    static BusRoadInfo Bus { get { return CarParkGameRule.single.busRoadInfo; } }
    static BusMissionManage Trip { get { return BusMissionManage.single; } }

    // The in-game scene 1.5 s in: the station map is open on the first station.
    internal static CarParkUICtrl Begin(int seated = 2)
    {
        Scenes.Start("ingame");
        // The seated count is set before any frame runs, so the bus starts with that many
        // passengers. The full-bus fact relies on this with Begin(5).
        MultiSceneManage.GetSingle().nowScene.nowPeopleNumber = seated;
        Player.Run(1.5f);
        return Rule.uiCtrl;
    }

    internal static BusStationMappingButton Row(string station)
    {
        // Returns null when no row has that name. Callers use the result at once, so a renamed
        // station fails with a NullReferenceException.
        return MapSelectCreater.single.mappingBtns.Find(r => r.name == station);
    }

    internal static void RunUntil(Func done, float seconds = 40)
    {
        // Polls in 0.02 s frames until done() holds or the time runs out. For example, the default
        // 40 s allows at most 2000 frames.
        for (float t = 0; t < seconds && !done(); t += 0.02f)
            Player.Frame();
        Assert.True(done());
        // This extra frame runs after the condition holds, so the assertions that follow see one
        // more update than the one that made it true.
        Player.Frame();
    }

    static T Node<T>(int station) where T : Component
    {
        // Station numbers are 1-based: Node<T>(1) reads stations[0].
        return BusMissionManage.single.stations[station - 1].GetComponentInChildren<T>();
    }

    static void Arrive(MissionItem stop)
    {
        GameObject trigger = stop.gameObject;
        // The bus is placed 3 units above the stop, the same height OnResetPosition uses. The
        // enter is then raised with the bus's ParkCube, which is the collider that mission
        // triggers react to.
        Rule.userCar.transform.position = trigger.transform.position + Vector3.up * 3;
        Player.Enter(trigger, Rule.userCar.transform.Find("ParkCube").gameObject);
    }

    static List<DancePeople> Seated()
    {
        // Empty seats hold null and are dropped, so the count is the number of passengers sitting.
        return Bus.seatManager.GetComponentsInChildren<BusSeatPosition>().Select(s => s.people).Where(p => p != null).ToList();
    }

    [Fact]
    public void WholeTripGoesFromTheStationMapToTheChosenStopAndBackToTheStationPanel()
    {
        CarParkUICtrl ui = Begin();
        Assert.True(ui.sceneSelectPanel.gameObject.activeSelf);
        Assert.True(ui.missionUiControl.gameObject.activeSelf);
        Assert.True(ui.blurEffect.enabled);
        Assert.True(Rule.userCar.GetComponent<Rigidbody>().isKinematic);
        // Another second passes before the rows are read, as in every map fact after Begin.
        Player.Run(1f);
        // Rows by distance from the first station (focused, its row hidden), with scene 1's rewards.
        Assert.Equal(new[] { "Harbour", "Market", "Museum" }, MapSelectCreater.single.mappingBtnParent.Cast<Transform>().Select(r => r.name));
        Assert.False(Row("Harbour").gameObject.activeSelf);
        Assert.Equal("4000", Row("Market").rewardText.text);
        Assert.Equal("4500", Row("Museum").rewardText.text);
        // Three passengers wait at the first station, so boarding gives 2 + 3 = 5, the count
        // checked later.
        Assert.Equal(3, Node<GetOnBusNode>(1).getInList.Count);
        // The map's node buttons stand at their stations' points: world x,z, offset and scaled.
        MapSelectCreater map = MapSelectCreater.single;
        map.scale = 2;
        map.centeroffset = new Vector2(0, -10);
        Player.Frame();
        foreach (BusStationMappingButton r in map.mappingBtns)
            Assert.Equal(new Vector3(r.point.transform.position.x, r.point.transform.position.z - 10, 0) * 2, r.mappingNode.transform.localPosition);

        // Clicking Market's row and then Museum's map node leaves only the last choice selected.
        // Picking sets passengeMulti to that row's reward, 4500 for Museum.
        Row("Market").OnClick();
        Row("Museum").mappingNode.OnClick();
        Assert.Equal(2, MapSelectCreater.single.currentMissionNum);
        Assert.Equal(4500, Trip.passengeMulti);
        Assert.True(Row("Museum").clickBg.activeSelf);
        Assert.True(Row("Museum").mappingNode.selectLook.activeSelf);
        Assert.False(Row("Market").clickBg.activeSelf || Row("Market").mappingNode.selectLook.activeSelf);

        // Starting the trip closes the map, removes the blur and sets hasPlayAd. Boarding then
        // runs while checkFinishActionFlag is set.
        ui.goNextSationEvent();
        Player.Frame();
        Assert.False(ui.missionUiControl.gameObject.activeSelf);
        Assert.False(ui.blurEffect.enabled);
        Assert.True(Rule.hasPlayAd);
        float boarding = Time.time;
        RunUntil(() => !Bus.checkFinishActionFlag);
        // The longest walk (round the bus, 12.7 s at normal speed) is sped up 1.2x for the crowd.
        Assert.InRange(Time.time - boarding, 9.5f, 11.5f);
        Assert.Equal("5", ui.passenge.text);
        Assert.Equal("Station2--Running...", Trip.nextMission.name);
        // Station 2 still has its three waiting, untouched by station 1's boarding.
        Assert.Equal(3, Node<GetOnBusNode>(2).getInList.Count);

        int money = MenuTests.Money;
        // Two of the five get off here, leaving 3. The bus is no longer kinematic once alighting
        // ends.
        Arrive(Node<GetOffBusNode>(2));
        Player.Frame();
        Assert.True(Bus.checkFinishActionFlag);
        RunUntil(() => !Bus.checkFinishActionFlag);
        Assert.False(Rule.userCar.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("3", ui.passenge.text);
        Assert.Equal(2, Trip.nowMissionID);
        Assert.Equal("Station1", Trip.previousMission.name);
        // The reward panel replaces the station panel for about 2.5 s and pays passengeMulti, so
        // money rises by exactly 4500.
        Assert.True(ui.showReward.gameObject.activeSelf);
        Assert.False(ui.sceneSelectPanel.gameObject.activeSelf);
        Player.Run(2.5f);
        Assert.False(ui.showReward.gameObject.activeSelf);
        Assert.True(ui.sceneSelectPanel.gameObject.activeSelf);
        Assert.Equal(money + 4500, MenuTests.Money);
        Assert.False(Rule.isFail);
        // The station panel's button opens the map again for the next trip, from the station reached.
        ui.sceneSelectPanel.GetComponentInChildren<Button>().onClick.Invoke();
        Assert.True(ui.missionUiControl.gameObject.activeSelf);
        Assert.Equal(new[] { "Museum", "Market", "Harbour" }, MapSelectCreater.single.mappingBtnParent.Cast<Transform>().Select(r => r.name));
    }

    [Fact]
    public void TestPanelRunsTheSameTripOnTheStationClasses()
    {
        // Builds a bare scene from the sandbox level prefab, with TestUI's fields wired by hand
        // before any frame runs.
        Player.Reset();
        Object.Instantiate(Resources.Load("Level/Level_SandBoxMode_scene1"));
        TestUI test = Scenes.Add<TestUI>("TestUI");
        test.newMissionButton = Scenes.Add<Button>("Play");
        test.black = Scenes.Obj("Black");
        // newMissionID 3 targets the third station. After 1.1 s the black cover is up and station
        // 1 is the running mission.
        test.newMissionID = 3;
        Scenes.Obj("ParkCube");
        Player.Run(1.1f);
        Assert.True(test.black.activeSelf);
        Assert.Equal("Station1--Running...", BusMissionManage.single.nowMission.name);

        // The button hides the cover and starts mission 3 in WaitGetOff. Entering its boarding
        // node with a ParkCube completes it, brings the cover back and makes station 1 the
        // previous mission.
        test.newMissionButton.onClick.Invoke();
        Assert.False(test.black.activeSelf);
        Player.Run(0.1f);
        Assert.Equal(BusMissionState.WaitGetOff, BusMissionManage.single.nowMissionState);
        Assert.Equal(2, Node<GetOnBusNode>(3).getInList.Count);
        Player.Enter(Node<GetOnBusNode>(3).gameObject, GameObject.Find("ParkCube"));
        Player.Run(0.1f);
        Assert.True(test.black.activeSelf);
        Assert.Equal(3, BusMissionManage.single.nowMissionID);
        Assert.Equal("Station1", BusMissionManage.single.previousMission.name);
    }

    [Fact]
    public void PassengersWalkDoorsAndSeatsWhileTheBusWaitsAndSkipEndsTheWalks()
    {
        CarParkUICtrl ui = Begin();
        List<DancePeople> first = Seated();
        Assert.Equal(2, first.Count);
        Assert.All(first, p => Assert.Equal("Sit", p.animationState));
        Assert.Equal("2", ui.passenge.text);
        Player.Run(1f);
        Row("Museum").OnClick();
        ui.goNextSationEvent();
        Player.Frame();
        // While boarding, the player can't drive, the bus is kinematic, the camera uses the
        // GetOnBus view and the door is shown. The skip button appears only after about 1.1 s.
        Assert.False(Rule.CarControl);
        Assert.True(Rule.userCar.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("GetOnBus", Rule.followCamera.nowFollowData.name);
        Assert.True(Rule.userCar.transform.Find("Door").gameObject.activeSelf);
        Assert.False(ui.skipWalkingAnimationButton.gameObject.activeSelf);
        List<DancePeople> on = Bus.currentMissionGetOnList;
        Assert.Equal(3, on.Count);
        // The one on the left of the bus walks round it; later walkers at a door wait longer, sped up for crowds.
        DancePeople left = on.Single(p => Rule.userCar.transform.InverseTransformPoint(p.transform.position).x < 0);
        Assert.Equal("L0", left.walkPoints[0].name);
        // Walkers at the same door are compared in order. Each must finish at least minInterval
        // after the one before, with 0.02 s allowed for one frame.
        for (int i = 1; i < on.Count; i++)
            if (on[i].doorIndex == on[i - 1].doorIndex)
                Assert.True(on[i].delayTime / on[i].SpeedScale + on[i].walktime >= on[i - 1].delayTime / on[i].SpeedScale + on[i - 1].walktime + Bus.minInterval - 0.02f);
        Assert.All(on, p => Assert.Equal(1.2f, p.SpeedScale, 3)); // the walk round the bus is over 12 s: capped

        Player.Run(1.1f);
        Assert.True(ui.skipWalkingAnimationButton.gameObject.activeSelf);
        // A hit during boarding leaves the already seated passengers in Sit.
        Bus.PlayVechileHit();
        Assert.All(first, p => Assert.Equal("Sit", p.animationState));
        // SkipWalk ends every walk. 0.6 s later all 5 sit, driving and physics return, the camera
        // goes back to CarBack and station 1's node is marked Done.
        Rule.SkipWalk();
        Assert.False(ui.skipWalkingAnimationButton.gameObject.activeSelf);
        Player.Run(0.6f);
        Assert.False(Bus.checkFinishActionFlag);
        Assert.Equal(5, Seated().Count);
        Assert.All(Seated(), p => Assert.Equal("Sit", p.animationState));
        Assert.Equal("5", ui.passenge.text);
        Assert.True(Rule.CarControl);
        Assert.False(Rule.userCar.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("CarBack", Rule.followCamera.nowFollowData.name);
        Assert.Equal("Wait1--Done", Node<GetOnBusNode>(1).name);
        Player.Run(1.5f);
        Assert.False(Rule.userCar.transform.Find("Door").gameObject.activeSelf);

        // Once everyone is seated, a hit switches every passenger to Hit.
        Bus.PlayVechileHit();
        Assert.All(Seated(), p => Assert.Equal("Hit", p.animationState));

        // Get off: seat -> door -> a free drop-off spot of the stop.
        Arrive(Node<GetOffBusNode>(2));
        Player.Frame();
        // A copy is taken, so later changes to the bus's list don't alter what is checked.
        List<DancePeople> off = Bus.currentMissionGetOffList.ToList();
        Assert.Equal(2, off.Count);
        RunUntil(() => off.All(p => !p.InActionState()));
        List<Transform> spots = Node<GetOffBusNode>(2).peoplePositions.usedGetOffPositionList;
        // Each alighter ends within 0.01 of a used drop-off spot, and the two end at different
        // spots.
        Assert.All(off, p => Assert.Contains(spots, s => Vector3.Distance(s.position, p.transform.position) < 0.01f));
        Assert.NotEqual(off[0].transform.position, off[1].transform.position);
    }

    [Fact]
    public void HandsGoUpOncePerPassAndTheLoaderDrawsEveryPassengerBeforeRepeating()
    {
        Begin();
        GetOnBusNode wait = Node<GetOnBusNode>(1);
        GameObject hand = GameObject.Find("Hand1"), cube = Rule.userCar.transform.Find("ParkCube").gameObject;
        // Counts the passengers waiting at station 1 who are in the HandUp state.
        System.Func<int> up = () => wait.getInList.Count(p => p.animationState == "HandUp");
        // A pass of the ParkCube through Hand1 raises one to three hands. A second enter without
        // an exit raises none, even 2.1 s later, so a new pass needs an exit first.
        Player.Enter(hand, cube);
        Assert.InRange(up(), 1, 3);
        Player.Run(2.1f);
        Player.Enter(hand, cube);
        Assert.Equal(0, up());
        Player.Exit(hand, cube);
        Player.Enter(hand, cube);
        Assert.InRange(up(), 1, 3);
        // Over some passes the last one in line raises a hand too.
        bool lastUp = false;
        // Tries up to 20 passes, stopping at the first where the last in line has a hand up.
        for (int i = 0; i < 20 && !lastUp; i++)
        {
            Player.Exit(hand, cube);
            Player.Enter(hand, cube);
            lastUp = wait.getInList.Last().animationState == "HandUp";
        }
        Assert.True(lastUp);
        // Hand3 has nobody to raise a hand, so its aa stays 0 and HandUpFlag stays false.
        HandUP empty = GameObject.Find("Hand3").GetComponent<HandUP>();
        Player.Enter(empty.gameObject, cube);
        Assert.Equal(0, empty.aa);
        Assert.False(empty.HandUpFlag);

        PeoplePrefabLoader loader = PeoplePrefabLoader.GetSington();
        int kinds = loader.dancePeoplePrefabList_Student.Count + loader.usedDancePeoplePrefabList.Count;
        Assert.True(kinds >= 4);
        // Moving every used prefab back to the pool starts a fresh round. Drawing kinds times then
        // gives no duplicate, and one more draw still returns a prefab after the pool runs out.
        loader.dancePeoplePrefabList_Student.AddRange(loader.usedDancePeoplePrefabList);
        loader.usedDancePeoplePrefabList.Clear();
        List<DancePeople> drawn = Enumerable.Range(0, kinds).Select(i => loader.RandomDancePeoplePrefab()).ToList();
        Assert.Equal(kinds, drawn.Distinct().Count());
        Assert.NotNull(loader.RandomDancePeoplePrefab());
    }

    /// <summary>
    /// Counts HideMission calls instead of hiding, so the trigger's delayed hide can be measured.
    /// </summary>
    class Watched : MissionItem
    {
        public int hidden;
        public override void HideMission() { hidden++; }
    }

    [Fact]
    public void MissionTriggerStartsOnTheBusAndHidesOnlyIfItStaysAway()
    {
        Player.Reset();
        Watched m = Scenes.Add<Watched>("Shop");
        m.nodeName = "Shop";
        MissionTrigger trigger = m.gameObject.AddComponent<MissionTrigger>();
        trigger.targetMissionItem = m;
        trigger.delayInvokeTime = 2;
        GameObject cube = Scenes.Obj("ParkCube");
        Player.Frame();
        // A collider named Car doesn't start the mission. ParkCube does, and adds the Running
        // suffix.
        Player.Enter(m.gameObject, Scenes.Obj("Car"));
        Assert.Equal("Shop", m.name);
        Player.Enter(m.gameObject, cube);
        Assert.Equal("Shop--Running...", m.name);
        // Leaving, coming back within 1 s and then staying 2 s ends with no hide, so the re-entry
        // cancels the pending one.
        Player.Exit(m.gameObject, cube);
        Player.Run(1f);
        Player.Enter(m.gameObject, cube);
        Player.Run(2f);
        Assert.Equal(0, m.hidden);
        // Leaving for good hides once the 2 s delay passes: the count is still 0 at 1.9 s and 1 at
        // 2.1 s.
        Player.Exit(m.gameObject, cube);
        Player.Run(1.9f);
        Assert.Equal(0, m.hidden);
        Player.Run(0.2f);
        Assert.Equal(1, m.hidden);
        // Completing adds the Done suffix, and resetting restores the bare node name.
        m.MissionComplete();
        Assert.Equal("Shop--Done", m.name);
        m.MissionReset();
        Assert.Equal("Shop", m.name);
    }

    [Fact]
    public void AFullBusLeavesTheExtraPassengersWaitingAtTheStop()
    {
        // Five seated plus three waiting, but only one boards. Six is the seat count here, and the
        // other two stay in getInList.
        CarParkUICtrl ui = Begin(5);
        Player.Run(1f);
        Row("Museum").OnClick();
        ui.goNextSationEvent();
        RunUntil(() => !Bus.checkFinishActionFlag);
        Assert.Equal("6", ui.passenge.text);
        Assert.Equal(6, Seated().Count);
        Assert.Equal(2, Node<GetOnBusNode>(1).getInList.Count);
    }

    [Fact]
    public void AtAStopWherePeopleGetOffAndOnTheBoardersWaitForTheirDoor()
    {
        CarParkUICtrl ui = Begin();
        Player.Run(1f);
        Row("Market").OnClick();
        ui.goNextSationEvent();
        RunUntil(() => !Bus.checkFinishActionFlag);
        Arrive(Node<GetOnAndOffBusNode>(3));
        Player.Frame();
        List<DancePeople> off = Bus.currentMissionGetOffList, on = Bus.currentMissionGetOnList;
        Assert.Equal(2, off.Count);
        Assert.Equal(2, on.Count);
        foreach (DancePeople p in on)
            foreach (DancePeople q in off.Where(q => q.doorIndex == p.doorIndex))
                Assert.True(p.delayTime >= q.walktime + q.delayTime + Bus.doorGetOnGetOffMinInterval - 0.01f);
        // The bus gives each boarder its wait after handing it its walk: the last stands still that long.
        DancePeople last = on.OrderBy(p => p.delayTime).Last();
        Vector3 spot = last.transform.position;
        Assert.True(last.delayTime > 1f);
        // Checked 0.1 s either side of its delay: it is still at its spot just before and has
        // moved just after.
        Player.Run(last.delayTime - 0.1f);
        Assert.Equal(spot, last.transform.position);
        Player.Run(0.2f);
        Assert.NotEqual(spot, last.transform.position);
        // The walk's end completes this stop, and so the trip to it.
        RunUntil(() => !Bus.checkFinishActionFlag);
        Assert.Equal(3, Trip.nowMissionID);
    }
}
