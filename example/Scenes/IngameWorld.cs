using FluffyUnderware.Curvy;
using UnityEngine;

public static partial class Scenes
{
    // The city around the route: roads and traffic, minimap tiles and points, day and night.
    public static void IngameWorld(CarParkGameRule rule, CarParkUICtrl ui)
    {
        // Traffic: two one-way roads joined into a loop (RoadA's end leads to RoadB, RoadB's end crosses back to RoadA).
        EasyTrafficSystem traffic = rule.trafficSystem;
        traffic.creatPointDistance = 20;
        traffic.maxNpc = 6;
        CurvySpline a = Road("RoadA", traffic.transform, new Vector3(-10, 0, -60), new Vector3(-10, 0, 0), new Vector3(-10, 0, 60));
        CurvySpline b = Road("RoadB", traffic.transform, new Vector3(10, 0, 60), new Vector3(10, 0, 0), new Vector3(10, 0, -60));
        a.ControlPoints[2].gameObject.AddComponent<TrafficPointInfo>().nextSegments.Add(b.ControlPoints[0]);
        TrafficCrossPointInfo cross = b.ControlPoints[2].gameObject.AddComponent<TrafficCrossPointInfo>();
        cross.targetTrafficCross = Add<TrafficCross>("Cross", traffic.transform);
        cross.nextPoints.Add(a.ControlPoints[0]);
        traffic.roads = new[] { a, b };

        // The NPC car prefab (kept under an inactive holder, as an asset outside the play).
        GameObject prefabs = Obj("NpcCarPrefabs");
        prefabs.SetActive(false);
        GameObject car = Obj("NpcCar", prefabs.transform);
        car.layer = LayerMask.NameToLayer("NpcCar");
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        NpcCar npc = car.AddComponent<NpcCar>();
        npc.ray = Obj("Ray", car.transform).transform;
        npc.ray.localPosition = new Vector3(0, 0.5f, 2.2f);
        npc.wheels = new[] { Obj("WheelF", car.transform).transform, Obj("WheelB", car.transform).transform };
        traffic.cars = new[] { car };
        // The trigger points the editor's "CreatPoint" command lays along the roads and the scene keeps.
        traffic.SendMessage("CreatPoints");

        // Minimap: follows the bus, keeps far markers on a circle (radius = RangePoint's height), ground tiles and a depot point
        // (stations and the bus carry their own points).
        MiniMap mini = Object.FindObjectOfType<MiniMap>();
        RectTransform frame = mini.GetComponent<RectTransform>();
        frame.sizeDelta = mini.closeMapSize;
        frame.anchoredPosition = mini.closeMapAnchorPosition;
        mini.followPlayer = true;
        mini.useRange = true;
        mini.rangePoint = Obj("RangePoint", mini.transform).transform;
        mini.rangePoint.localPosition = new Vector3(0, 70, 0);
        Sprite tile = new Sprite { name = "MapTile" };
        for (int i = 0; i < 4; i++)
        {
            MiniMapKuai kuai = Add<MiniMapKuai>("MapTile" + i);
            kuai.transform.position = new Vector3(i % 2 == 0 ? -65 : 65, 0, i < 2 ? -65 : 65);
            kuai.mapSprite = tile;
        }
        MiniMapPoint depot = Add<MiniMapPoint>("Depot");
        depot.transform.position = new Vector3(40, 0, -40);
        depot.pointSptite = new Sprite { name = "DepotIcon" };

        // Day and night: the day's colour curves, shadow strength, street lamps and lit buildings.
        LanvozaDayTimeSystem day = Object.FindObjectOfType<LanvozaDayTimeSystem>();
        DayTimeData data = day.datas[day.index];
        Color night = new Color(0.1f, 0.1f, 0.3f, 1), dawn = new Color(1, 0.6f, 0.3f, 1), noon = new Color(1, 1, 0.95f, 1);
        foreach (ColorCurveData curve in new[] { data.lightColorCurve, data.skyColorCurve, data.skyBoxColorCurve })
        {
            curve.AddColor(night, 0);
            curve.AddColor(dawn, 6);
            curve.AddColor(noon, 12);
            curve.AddColor(dawn, 18);
        }
        for (int h = 6; h <= 18; h += 6)
        {
            Keyframe key = new Keyframe();
            key.time = h;
            key.value = h == 12 ? 0.8f : 0.2f;
            data.shadowCurve.AddKey(key);
        }
        DayNightItem lamp = Add<DayNightItem>("StreetLamp");
        lamp.dayItem = new[] { Obj("LampOff", lamp.transform) };
        lamp.nightItem = new[] { Obj("LampOn", lamp.transform) };
        Add<BuildLightmapDayTimeHandle>("Buildings").buildMaterials = new[] { new Material { name = "Building" } };
    }

    static CurvySpline Road(string name, Transform parent, params Vector3[] points)
    {
        CurvySpline road = Add<CurvySpline>(name, parent);
        for (int i = 0; i < points.Length; i++)
            Add<CurvySplineSegment>(name + "_CP" + i, road.transform).transform.position = points[i];
        return road;
    }
}
