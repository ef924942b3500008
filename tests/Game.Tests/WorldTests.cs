/*
 * Checks the traffic system, the minimap and the day-night clock, in the in-game scene or in small
 * scenes built through Player. Spawn fakes the traffic area entering a spawn point up to 20 times.
 * After each try it finds a new NpcCar by comparing the cars found before and after a frame, and
 * it returns null if none appeared. The minimap fact reuses RouteTests.Begin, Row and RunUntil.
 * DaySystem sets a LanvozaDayTimeSystem's sun, init type and time inside the scene builder, then
 * builds the scene and returns that system.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    static EasyTrafficSystem Traffic() { return CarParkGameRule.single.trafficSystem; }

    static CreatCarTrigger[] Points() { return Traffic().GetComponentsInChildren<CreatCarTrigger>(); }

    // Sends the traffic area into a point until a new car appears (about 69% of tries spawn one).
    static NpcCar Spawn(CreatCarTrigger point)
    {
        // With 20 tries, a point that can spawn gives null only rarely (0.31^20 is below 1e-10),
        // so null here means spawning is blocked.
        for (int i = 0; i < 20; i++)
        {
            NpcCar[] before = Object.FindObjectsOfType<NpcCar>();
            Player.Enter(point.gameObject, GameObject.Find("CarMainTrigger"));
            Player.Frame();
            // The first car that wasn't in before is taken as the one spawned.
            NpcCar car = System.Array.Find(Object.FindObjectsOfType<NpcCar>(), c => System.Array.IndexOf(before, c) < 0);
            if (car != null)
                return car;
        }
        return null;
    }

    [Fact]
    public void TrafficLaysPointsSpawnsCarsThatDriveTheRoadsAndResetsTheBusOntoAPoint()
    {
        Scenes.Start("ingame");
        EasyTrafficSystem traffic = Traffic();
        CreatCarTrigger[] points = Points();
        // Twelve points are laid out. The first sits at (-10, 0, -60) facing +z, and points[6]
        // faces −z.
        Assert.Equal(12, points.Length);
        Assert.Equal(new Vector3(-10, 0, -60), points[0].transform.position);
        Assert.Equal(new Vector3(0, 0, 1), points[0].transform.forward);
        Assert.Equal("RoadA_CP1", points[1].target.name);
        Assert.Equal(new Vector3(0, 0, -1), points[6].transform.forward);
        // The road objects are active at start and turned off within 0.12 s.
        Assert.True(traffic.roads[0].gameObject.activeSelf);
        Player.Run(0.12f);
        Assert.False(traffic.roads[0].gameObject.activeSelf);
        Player.Run(1f);

        // A spawned car starts within 0.5 of its point and heads for RoadA_CP2. It later reaches
        // RoadB_CP0 near z = 54 and then RoadA_CP0 near x = 10.
        NpcCar car = Spawn(points[5]);
        Assert.InRange(Vector3.Distance(points[5].transform.position, car.transform.position), 0f, 0.5f);
        Assert.Equal("RoadA_CP2", car.target.name);
        RouteTests.RunUntil(() => car.target.name == "RoadB_CP0");
        Assert.Equal(54f, car.transform.position.z, 0);
        RouteTests.RunUntil(() => car.target.name == "RoadB_CP2");
        RouteTests.RunUntil(() => car.target.name == "RoadA_CP0");
        Assert.Equal(10f, car.transform.position.x, 0);

        Transform bus = CarParkGameRule.single.userCar.transform;
        // After hitting the bus, the car stands still for about 5 s: unmoved at 4.9 s and moving
        // by 5.1 s.
        Player.Collide(car.gameObject, bus.gameObject);
        Vector3 at = car.transform.position;
        Player.Run(4.9f);
        Assert.Equal(at, car.transform.position);
        Player.Run(0.2f);
        Assert.NotEqual(at, car.transform.position);
        // Leaving the CarMainTrigger area destroys the car within a frame.
        Player.Exit(GameObject.Find("CarMainTrigger"), car.gameObject);
        Player.Frame();
        Assert.True(car == null);

        // The parked bus marks the point it stands on (same way, then the other way) and no car appears under it.
        GameObject parkCube = bus.Find("ParkCube").gameObject;
        // OnResetPosition puts the bus 3 units above the point it last entered and lines its yaw
        // up with that point. A yaw of 160 becomes 180 on points[8], while on points[2], yawed 0,
        // the bus keeps facing 180.
        bus.eulerAngles = new Vector3(0, 160, 0);
        Player.Enter(points[8].gameObject, parkCube);
        CarParkGameRule.single.OnResetPosition();
        Assert.Equal(points[8].transform.position + new Vector3(0, 3, 0), bus.position);
        Assert.Equal(180f, bus.eulerAngles.y, 1);
        Player.Enter(points[2].gameObject, parkCube);
        // While the bus stands on points[2], no car spawns there.
        Assert.Null(Spawn(points[2]));
        // Reset also zeroes the speed and velocity, set here to 30 and (0, 0, 9).
        CarParkGameRule.single.userCar.speed = 30;
        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 9);
        CarParkGameRule.single.OnResetPosition();
        Assert.Equal(points[2].transform.position + new Vector3(0, 3, 0), bus.position);
        Assert.Equal(180f, bus.eulerAngles.y, 1);
        Assert.Equal(0f, points[2].transform.eulerAngles.y, 1);
        Assert.Equal(0f, CarParkGameRule.single.userCar.speed);
        Assert.Equal(Vector3.zero, bus.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void CarsSpawnOnlyAfterTheFirstSecondAboutTwoThirdsOfTheTimeUpToMaxNpcLiveCarsAndNotOnAnOccupiedPoint()
    {
        Scenes.Start("ingame");
        EasyTrafficSystem traffic = Traffic();
        GameObject area = GameObject.Find("CarMainTrigger");
        CreatCarTrigger point = Points()[3];
        Player.Enter(point.gameObject, area);
        // No car spawns in the first second.
        Assert.Empty(Object.FindObjectsOfType<NpcCar>());
        Player.Run(1.1f);
        // Raising maxNpc lifts the cap, so 100 enters measure the spawn rate: 60 to 78 cars, about
        // two thirds.
        traffic.maxNpc = 1000;
        for (int i = 0; i < 100; i++)
            Player.Enter(point.gameObject, area);
        int spawned = Object.FindObjectsOfType<NpcCar>().Length;
        Assert.InRange(spawned, 60, 78);
        traffic.ClearCars();
        Player.Frame();
        Assert.Empty(Object.FindObjectsOfType<NpcCar>());

        // With a cap of 2, a third try fails until a car leaves the area and frees a slot. npcList
        // then holds 2.
        traffic.maxNpc = 2;
        NpcCar first = Spawn(point);
        Assert.NotNull(Spawn(point));
        Assert.Null(Spawn(point));
        Player.Exit(area, first.gameObject);
        Player.Frame();
        NpcCar third = Spawn(point);
        Assert.NotNull(third);
        Assert.Equal(2, traffic.npcList.Count);

        traffic.maxNpc = 10;
        // A car inside the point's trigger blocks spawning there until it leaves the area.
        Player.Enter(point.gameObject, third.gameObject);
        Assert.Null(Spawn(point));
        Player.Exit(area, third.gameObject);
        Player.Frame();
        Assert.NotNull(Spawn(point));
    }

    [Fact]
    public void MinimapTracksTheBusAndTheChosenStationKeepsMarkersInBoundsAndOpensTheBigMapWithTimeFrozen()
    {
        CarParkUICtrl ui = RouteTests.Begin();
        Player.Run(1f);
        BusStationMappingButton row = RouteTests.Row("Museum");
        row.OnClick();
        ui.goNextSationEvent();
        MiniMap mini = MiniMap.single;
        // The minimap only turns on after the trip starts, so RunUntil waits for it.
        RouteTests.RunUntil(() => mini.isActiveAndEnabled);
        Transform bus = CarParkGameRule.single.userCar.transform;
        MiniMapPoint player = bus.GetComponent<MiniMapPoint>(), museum = row.point;
        MiniMapPoint depot = GameObject.Find("Depot").GetComponent<MiniMapPoint>();
        Assert.Contains(player, mini.points);
        Assert.Contains(depot, mini.points);
        // One image a tile, placed and sized with the markers' zoom (0.5 closed).
        Assert.Single(mini.map.Cast<Transform>(), t => t.name == "MapTile3");
        RectTransform tile3 = (RectTransform)mini.map.Find("MapTile3");
        // Tile 3 sits at (32.5, 32.5) with scale 0.5 while closed, and at double, (65, 65), once
        // open at zoom 1.
        Assert.Equal(new Vector2(32.5f, 32.5f), tile3.anchoredPosition);
        Assert.Equal(Vector3.one * 0.5f, tile3.localScale);
        bus.position = new Vector3(20, 3, 30);
        bus.eulerAngles = new Vector3(0, 90, 0);
        Player.Run(0.1f);
        // The bus at world x 20, z 30 with zoom 0.5 gives a marker at (10, 15). The map shifts by
        // (−10, −15) so the bus stays at the centre, and a yaw of 90 shows as a z rotation of 270.
        Assert.Equal(new Vector2(10, 15), player.inMiniMapUI.rectTransform.anchoredPosition);
        Assert.Equal(270f, player.inMiniMapUI.transform.localEulerAngles.z, 1);
        Assert.Equal(new Vector2(-10, -15), mini.map.anchoredPosition);
        Assert.Equal(new Vector2(0, 40), museum.inMiniMapUI.rectTransform.anchoredPosition);
        // The bus's and the chosen station's markers show at full size, while the depot's is
        // scaled to zero.
        Assert.Equal(Vector3.one, player.inMiniMapUI.transform.localScale);
        Assert.Equal(Vector3.one, museum.inMiniMapUI.transform.localScale);
        Assert.Equal(Vector3.zero, depot.inMiniMapUI.transform.localScale);
        bus.position = new Vector3(0, 3, -200);
        Player.Run(0.1f);
        // With the bus 200 units south, the museum marker is held 70 units from the centre.
        Assert.Equal(70f, Vector3.Distance(museum.inMiniMapUI.transform.position, mini.center.position), 2);

        // Pressing the map freezes time and enables dragging. After 0.6 s the frame is 600 × 350
        // at (400, −240) with zoom 1.
        mini.OnPointerDown(null);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(mini.drager.enabled);
        Player.Run(0.6f);
        RectTransform frame = mini.GetComponent<RectTransform>();
        Assert.Equal(new Vector2(600, 350), frame.sizeDelta);
        Assert.Equal(new Vector2(400, -240), frame.anchoredPosition);
        Assert.Equal(1f, mini.scale);
        Assert.Equal(new Vector2(65, 65), tile3.anchoredPosition);
        Assert.True(mini.closeButton.gameObject.activeSelf);
        depot.transform.position = new Vector3(400, 0, -400);
        Player.Frame();
        // A point far outside the map is clamped to the limits: x from limits[3] and y from
        // limits[1].
        Assert.Equal(mini.limits[3].position.x, depot.inMiniMapUI.transform.position.x);
        Assert.Equal(mini.limits[1].position.y, depot.inMiniMapUI.transform.position.y);

        // Closing restores time scale 1, shrinks the frame back to 160 × 160, shows the open
        // button and disables dragging.
        mini.closeButton.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Player.Run(0.6f);
        Assert.Equal(new Vector2(160, 160), frame.sizeDelta);
        Assert.True(mini.openButton.gameObject.activeSelf);
        Assert.False(mini.drager.enabled);

        Image marker = depot.inMiniMapUI;
        // Deactivating a point unregisters it and destroys its marker. Unity's overloaded == then
        // reports the destroyed Image as null.
        depot.gameObject.SetActive(false);
        Player.Frame();
        Assert.DoesNotContain(depot, mini.points);
        Assert.True(marker == null);
    }

    [Fact]
    public void DayAndNightFollowTheClockWithCurveColoursShadowsLampsAndBuildingLights()
    {
        Scenes.Start("ingame");
        LanvozaDayTimeSystem day = Object.FindObjectOfType<LanvozaDayTimeSystem>();
        Light sun = day.sun;
        Transform lamp = GameObject.Find("StreetLamp").transform;
        Material building = Object.FindObjectOfType<BuildLightmapDayTimeHandle>().buildMaterials[0];
        // The in-game clock starts at 10, with soft shadows and full sun.
        Assert.InRange(day.nowTime, 10f, 10.01f);
        Assert.Equal(LightShadows.Soft, sun.shadows);
        Assert.Equal(1f, sun.intensity);
        Assert.Equal(0.6f, sun.shadowStrength, 2);
        Assert.Equal(0.87f, sun.color.g, 2);
        Assert.Equal(0.73f, RenderSettings.ambientSkyColor.b, 2);
        Assert.Equal(0.73f, RenderSettings.skybox.GetColor("_Tint").b, 2);
        Assert.True(lamp.Find("LampOff").gameObject.activeSelf);
        Assert.False(lamp.Find("LampOn").gameObject.activeSelf);
        float t = day.nowTime;
        Player.Run(0.2f);
        // Over 0.2 s the clock moves changeSpeed × 0.02, so it runs at one tenth of changeSpeed
        // per second.
        Assert.Equal(t + day.changeSpeed * 0.02f, day.nowTime, 5);

        // Each AddTime adds one hour. 10 + 8 = 18 is night, with no sun, no shadows and lamps on.
        // Six more reach 24, which wraps to 0, and ten more give 10, day again.
        for (int i = 0; i < 8; i++)
            day.AddTime();
        Player.Frame();
        Assert.Equal(LightShadows.None, sun.shadows);
        Assert.Equal(0f, sun.intensity);
        Assert.True(lamp.Find("LampOn").gameObject.activeSelf);
        Assert.False(lamp.Find("LampOff").gameObject.activeSelf);
        // Night sets the buildings' _LightValue to 1. A value written by hand survives the next
        // frame, and day sets it to 0.
        Assert.Equal(1f, building.GetFloat("_LightValue"));
        building.SetFloat("_LightValue", 0.5f);
        Player.Frame();
        Assert.Equal(0.5f, building.GetFloat("_LightValue"));
        for (int i = 0; i < 6; i++)
            day.AddTime();
        Assert.InRange(day.nowTime, 0f, 0.01f);
        for (int i = 0; i < 10; i++)
            day.AddTime();
        Player.Frame();
        Assert.True(lamp.Find("LampOff").gameObject.activeSelf);
        Assert.Equal(0f, building.GetFloat("_LightValue"));
    }

    static LanvozaDayTimeSystem DaySystem(LanvozaDayTimeSystem.TimeInitType init, float field)
    {
        LanvozaDayTimeSystem day = null;
        // The builder adds one DayTimeData, so datas starts with one entry and AddNewData later
        // names the second one NewData1.
        Player.SceneBuilder = n =>
        {
            day = Scenes.Add<LanvozaDayTimeSystem>(n);
            day.sun = Scenes.Add<Light>("Sun");
            day.timeInitType = init;
            day.nowTime = field;
            day.datas.Add(new DayTimeData());
        };
        Player.BuildScene("Day" + init);
        return day;
    }

    [Fact]
    public void ClockStartsFromLocalOrSavedTimeSavesItOnDestroyAndEditedCurvesColourTheSun()
    {
        Player.Reset();
        System.DateTime now = System.DateTime.Now;
        LanvozaDayTimeSystem local = DaySystem(LanvozaDayTimeSystem.TimeInitType.LocalTime, 3);
        // LocalTime ignores the field's 3 and starts at the local hour plus minutes / 60, so 14:30
        // gives 14.5. The window allows for a minute turning over.
        Assert.InRange(local.nowTime, now.Hour + now.Minute / 60f - 0.02f, now.Hour + now.Minute / 60f + 0.05f);

        // LastTime reads this saved key instead of the field's 7.
        PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", 20f);
        LanvozaDayTimeSystem day = DaySystem(LanvozaDayTimeSystem.TimeInitType.LastTime, 7);
        Assert.Equal(20f, day.nowTime, 2);
        // SettingNowValue stores the current sun colour and shadow strength as curve values at
        // nowTime: red at 12, blue at 14.
        day.sunColor = new Color(1, 0, 0, 1);
        day.shadowStrength = 0.4f;
        day.nowTime = 12;
        day.SettingNowValue();
        day.sunColor = new Color(0, 0, 1, 1);
        day.nowTime = 14;
        day.SettingNowValue();
        day.nowTime = 12;
        day.NormalMode();
        Assert.Equal(1f, day.sun.color.r, 2);
        Assert.Equal(0.4f, day.sun.shadowStrength, 2);
        // At 12.5, a quarter of the way from 12 to 14, red falls to 0.75 and blue rises to 0.25.
        day.nowTime = 12.5f;
        day.NormalMode();
        Assert.Equal(0.75f, day.sun.color.r, 2);
        Assert.Equal(0.25f, day.sun.color.b, 2);
        // With the curve data cleared, the sun goes white.
        day.ClearNowCurveData();
        day.NormalMode();
        Assert.Equal(Color.white, day.sun.color);
        day.AddNewData();
        Assert.Equal("NewData1", day.datas[1].name);

        // Destroying the system saves nowTime under the same PlayerPrefs key that LastTime reads.
        day.nowTime = 23;
        Object.Destroy(day.gameObject);
        Player.Frame();
        Assert.Equal(23f, PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime"), 2);
    }
}
