// The station map's templates (node button, player node, list row, current-station marker), its list parent and its upper image.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void IngameRoute(CarParkGameRule rule, CarParkUICtrl ui)
    {
        MapSelectCreater creater = ui.missionUiControl.GetComponentInChildren<MapSelectCreater>(true);
        // Templates sit under an inactive holder, as prefabs would: their copies come out active.
        Transform t = Obj("MapTemplates").transform;
        t.gameObject.SetActive(false);

        BusStationNodeBtn node = Add<BusStationNodeBtn>("StationNode", t);
        node.gameObject.AddComponent<Image>();
        node.gameObject.AddComponent<Button>();
        node.selectLook = Add<Image>("Selected", node.transform).gameObject;
        node.selectLook.SetActive(false);
        creater.miniMapButtonPrefab = node.gameObject;
        creater.miniMapButtonPlayerPrefab = Add<Image>("PlayerNode", t).gameObject;
        creater.minimapPointPrefab = Add<Image>("CurrentStation", t).gameObject;

        BusStationMappingButton row = Add<BusStationMappingButton>("StationRow", t);
        row.bg = row.gameObject.AddComponent<Image>();
        row.bg.rectTransform.sizeDelta = new Vector2(300, 46);
        row.gameObject.AddComponent<Button>();
        row.nameText = Label("Name", row.transform);
        row.distanceText = Label("Distance", row.transform);
        row.rewardText = Label("Reward", row.transform);
        row.clickBg = Add<Image>("Clicked", row.transform).gameObject;
        row.clickBg.SetActive(false);
        creater.MappingBtnPrefab = row.gameObject;

        RectTransform list = Obj("StationList", creater.transform).AddComponent<RectTransform>();
        list.sizeDelta = new Vector2(300, 0);
        list.anchoredPosition = new Vector2(250, 0);
        list.gameObject.AddComponent<VerticalLayoutGroup>();
        creater.mappingBtnParent = list;

        // The map's upper image passes a tap down to the row or city button below it.
        Image cover = Add<Image>("MapCover", creater.transform);
        cover.rectTransform.sizeDelta = new Vector2(800, 480);
        cover.color = new Color(0, 0, 0, 0);
        cover.gameObject.AddComponent<Test1>();
    }
}
