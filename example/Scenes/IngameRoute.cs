// The station map's templates (node button, player node, list row, current-station marker) and its list parent.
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
        row.gameObject.AddComponent<Button>();
        row.nameText = Label("Name", row.transform);
        row.distanceText = Label("Distance", row.transform);
        row.rewardText = Label("Reward", row.transform);
        row.clickBg = Add<Image>("Clicked", row.transform).gameObject;
        row.clickBg.SetActive(false);
        creater.MappingBtnPrefab = row.gameObject;

        RectTransform list = Obj("StationList", creater.transform).AddComponent<RectTransform>();
        list.sizeDelta = new Vector2(300, 0);
        creater.mappingBtnParent = list;
    }
}
