using System.Collections.Generic;
using System.Reflection;
using PromotSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    static T Add<T>(string name, Transform parent = null) where T : Component { return Scenes.Add<T>(name, parent); }

    static Map Tile(string name, bool easy, bool medium, bool hard, Vector2 exit)
    {
        Map m = Add<Map>(name);
        m.easy = easy; m.medium = medium; m.hard = hard; m.localOut = exit;
        return m;
    }

    static RoadMapCreator Creator(int easy, int medium, int hard)
    {
        RoadMapCreator c = Add<RoadMapCreator>("RoadMapCreator");
        c.maps = new[] { Tile("Straight", true, false, false, new Vector2(0, 1)).gameObject, Tile("Right", false, true, false, new Vector2(1, 0)).gameObject, Tile("Left", false, false, true, new Vector2(-1, 0)).gameObject };
        c.startMap = Tile("Start", false, false, false, Vector2.zero).gameObject;
        c.endMap = Tile("End", false, false, false, Vector2.zero).gameObject;
        c.easyCount = easy; c.mediumCount = medium; c.hardCount = hard;
        c.mapsName = new List<string>(); c.mapsPosition = new List<Vector3>(); c.mapsAnlge = new List<Vector3>();
        c.autoCreat = false;
        return c;
    }

    [Fact]
    public void TrackBuilderLaysTheBudgetedTilesJoinedByTheirExitsAndRebuildsThem()
    {
        Player.Reset();
        Add<SceneChanger>("Weather");
        RoadMapCreator c = Creator(3, 2, 1);
        Player.Frame();
        c.SendMessage("CrearWorld");
        Assert.Equal(6, c.mapsName.Count);
        Assert.Equal(3, c.mapsName.FindAll(n => n == "Straight").Count);
        Assert.Equal(2, c.mapsName.FindAll(n => n == "Right").Count);
        Assert.Equal(78f, c.BestTime);
        Assert.Equal(Vector3.zero, c.startMapPosition);
        Vector3 at = Vector3.zero;
        Vector2 exit = new Vector2(0, 1);
        for (int i = 0; i < 6; i++)
        {
            at += new Vector3(exit.x, 0, exit.y) * 130f;
            Assert.Equal(at, c.mapsPosition[i]);
            exit = c.loadmap[i + 1].outMapVec;
        }
        at += new Vector3(exit.x, 0, exit.y) * 130f;
        Assert.Equal(at, c.endMapPosition);
        Vector3 back = Quaternion.Euler(c.endMapAngle) * Vector3.forward;
        Assert.Equal(-exit.x, Mathf.Round(back.x));
        Assert.Equal(-exit.y, Mathf.Round(back.z));

        RoadMapCreator again = Creator(0, 0, 0);
        again.mapsName.AddRange(c.mapsName); again.mapsPosition.AddRange(c.mapsPosition); again.mapsAnlge.AddRange(c.mapsAnlge);
        again.startMapPosition = c.startMapPosition; again.endMapPosition = c.endMapPosition; again.endMapAngle = c.endMapAngle;
        again.autoCreat = true;
        Player.Frame();
        Assert.Equal(8, again.transform.childCount);
        for (int i = 0; i < 6; i++)
        {
            Assert.StartsWith(c.mapsName[i], again.transform.GetChild(i).name);
            Assert.Equal(c.mapsPosition[i], again.transform.GetChild(i).position);
            Assert.Equal(c.loadmap[i + 1].transform.rotation * Vector3.right, again.transform.GetChild(i).rotation * Vector3.right);
        }
        Assert.Equal(c.endMapPosition, again.transform.GetChild(7).position);
    }

    [Fact]
    public void WeatherFollowsTheTrackSettingAndRainStopsUnderShelter()
    {
        Player.Reset();
        SceneChanger weather = Add<SceneChanger>("Weather");
        weather.rain = Scenes.Obj("Rain"); weather.smallSnow = Scenes.Obj("SmallSnow"); weather.bigSnow = Scenes.Obj("BigSnow");
        RoadMapCreator c = Creator(0, 0, 0);
        c.weather = 2;
        Player.Frame();
        Assert.True(weather.bigSnow.activeSelf);
        Assert.False(weather.smallSnow.activeSelf);
        NoRainTrigger shelter = Add<NoRainTrigger>("Shelter");
        shelter.sceneChanger = weather;
        GameObject bus = Scenes.Obj("Bus");
        GameObject cube = Scenes.Obj("ParkCube", bus.transform);
        Player.Enter(shelter.gameObject, bus);
        Assert.True(weather.rain.activeSelf);
        Player.Enter(shelter.gameObject, cube);
        Assert.False(weather.rain.activeSelf);
        Player.Exit(shelter.gameObject, cube);
        Assert.True(weather.rain.activeSelf);
    }

    [Fact]
    public void LoadingSceneFillsTheBarMovesTheCarChangesTipsThenOpensTheTarget()
    {
        Loading.targetScene = null;
        Scenes.Start("Loading");
        VirtualLoading bar = Object.FindObjectOfType<VirtualLoading>();
        ChangeTips tips = Object.FindObjectOfType<ChangeTips>();
        Sprite first = tips.tipsImage.sprite;
        Assert.NotNull(first);
        Player.Run(0.6f);
        Assert.Equal(1f, tips.tipsImage.color.a, 2);
        Player.Run(0.4f);
        Assert.InRange(bar.loadingImage.fillAmount, 0.3f, 0.7f);
        Assert.InRange(bar.carImg.position.x, -200f, 0f);
        Player.Run(1.1f);
        Assert.NotEqual(first, tips.tipsImage.sprite);
        Player.Run(1f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Null(Object.FindObjectOfType<VirtualLoading>());
    }

    [Fact]
    public void TipsRemoveThemselvesAndThePromoButtonReplaysWhilePromotionIsOn()
    {
        Player.Reset();
        TipLoader tip = Add<TipLoader>("Tip");
        OilTip oil = Add<OilTip>("OilTip");
        MoreGameAnimation more = Add<MoreGameAnimation>("MoreGame");
        more.hasObject = Scenes.Obj("Has", more.transform); more.noObject = Scenes.Obj("No", more.transform);
        more.yoAnimation = Add<UiAnimation>("Yo", more.hasObject.transform);
        more.timeDuration = 1f;
        Player.Frame();
        tip.destroySelf();
        Player.Frame();
        Assert.True(tip == null);
        Assert.True(more.hasObject.activeSelf);
        Assert.False(more.noObject.activeSelf);
        Assert.Equal(1, more.yoAnimation.playCount);
        Player.Run(0.5f);
        Assert.Equal(1, more.yoAnimation.playCount);
        Player.Run(2.4f);
        Assert.False(oil == null);
        Assert.Equal(3, more.yoAnimation.playCount);
        Player.Run(0.2f);
        Assert.True(oil == null);
        PromotSystemManagers.Enabled = false;
        Player.Frame();
        Assert.False(more.hasObject.activeSelf);
        Assert.True(more.noObject.activeSelf);
    }

    static void Near(Color want, Color got)
    {
        Assert.Equal(want.r, got.r, 2); Assert.Equal(want.g, got.g, 2); Assert.Equal(want.b, got.b, 2);
    }

    [Fact]
    public void SceneryDoorsLoopTheirColoursAndThingsTurn()
    {
        Player.Reset();
        Material shared = new Material { color = Color.white };
        Renderer door = Add<Renderer>("Door");
        door.sharedMaterial = shared;
        door.gameObject.AddComponent<ColorDoor>();
        RotateMeat meat = Add<RotateMeat>("Meat");
        meat.transform.rotation = Quaternion.Euler(20, 10, 0);
        RotateFollow follow = Add<RotateFollow>("Follow");
        follow.target = Scenes.Obj("Target").transform;
        follow.target.rotation = Quaternion.Euler(30, 45, 0);
        Player.Run(0.31f);
        Near(Color.red * 0.5f, door.material.color);
        Player.Run(0.3f);
        Near(Color.green * 0.5f, door.material.color);
        Player.Run(0.3f);
        Near(Color.yellow * 0.5f, door.material.color);
        Player.Run(0.3f);
        Near(Color.red * 0.5f, door.material.color);
        Near(Color.white, shared.color);
        Assert.InRange(meat.transform.eulerAngles.y, 80f, 85f);
        Assert.Equal(0f, meat.transform.eulerAngles.x, 1);
        Assert.Equal(30f, follow.transform.localEulerAngles.x, 1);
        Assert.Equal(0f, follow.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void CameraDragsWithinLimitsAndZoomsAndTrashShowsTheWrappedChoice()
    {
        Player.Reset();
        CameraRotation cam = Add<CameraRotation>("Camera");
        cam.X = 1;
        Player.GuiEvent(EventType.MouseDrag, new Vector2(-10, 400));
        Player.GuiEvent(EventType.ScrollWheel, new Vector2(0, 3));
        Player.Frame();
        Player.Frame();
        Assert.Equal(359f, cam.X, 3);
        Assert.Equal(60f, cam.Y);
        Assert.Equal(359f, cam.transform.eulerAngles.y, 1);
        Assert.Equal(60f, cam.transform.eulerAngles.x, 1);
        Assert.Equal(Mathf.Pow(0.99f, -3), cam.transform.localScale.x, 4);

        TrashRandom inFactory = Add<TrashRandom>("Trash", Scenes.Obj("Factory1").transform);
        TrashRandom outside = Add<TrashRandom>("Trash", Scenes.Obj("Street").transform);
        foreach (TrashRandom t in new[] { inFactory, outside })
        {
            for (int i = 0; i < 3; i++) Scenes.Obj("Kind" + i, t.transform).SetActive(false);
            t.trashTypes = new List<GameObject>();
            t.AddTrashTypes();
            t.SetTrashType(7);
        }
        Assert.True(inFactory.trashTypes[1].activeSelf);
        Assert.False(inFactory.trashTypes[0].activeSelf);
        Assert.False(outside.trashTypes[1].activeSelf);
        GameObject copy = GameObject.Find("Kind1(Clone)");
        Assert.Null(copy.transform.parent);
        Assert.True(copy.activeSelf);
    }

    [Fact]
    public void ImageEffectsHandTheirMaterialAndParametersToTheRenderer()
    {
        Player.Reset();
        TwirlEffect twirl = Add<TwirlEffect>("Twirl");
        twirl.angle = 80;
        VortexEffect vortex = Add<VortexEffect>("Vortex");
        SepiaToneEffect sepia = Add<SepiaToneEffect>("Sepia");
        object[] args = { new RenderTexture(8, 8, 0), new RenderTexture(8, 8, 0) };
        foreach (MonoBehaviour e in new MonoBehaviour[] { twirl, vortex, sepia })
        {
            e.GetType().GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(e, args);
            Material m = Graphics.lastBlitMaterial;
            Assert.NotNull(m);
            if (e == twirl) { Assert.Equal(80f, m.GetFloat("_Angle")); Assert.Equal(0.3f, m.GetFloat("_RadiusX")); }
            if (e == vortex) { Assert.Equal(50f, m.GetFloat("_Angle")); Assert.Equal(0.4f, m.GetFloat("_RadiusY")); }
        }
    }

    [Fact]
    public void CoveringImagePassesTheTapToTheButtonBelow()
    {
        Player.Reset();
        Transform canvas = Add<Canvas>("Canvas").transform;
        Image city = Add<Image>("City", canvas);
        city.rectTransform.sizeDelta = new Vector2(200, 200);
        Button below = city.gameObject.AddComponent<Button>();
        int clicks = 0;
        below.onClick.AddListener(() => clicks++);
        Image cover = Add<Image>("Cover", canvas);
        cover.rectTransform.sizeDelta = new Vector2(600, 600);
        cover.gameObject.AddComponent<Test1>();
        Player.Frame();
        PointerEventData data = new PointerEventData(EventSystem.current) { position = new Vector2(10, 10) };
        List<RaycastResult> hits = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, hits);
        Assert.Equal(cover.gameObject, hits[0].gameObject);
        data.pointerCurrentRaycast = hits[0];
        ExecuteEvents.Execute(hits[0].gameObject, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(hits[0].gameObject, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(hits[0].gameObject, data, ExecuteEvents.pointerClickHandler);
        Assert.Equal(2, clicks);
    }
}
