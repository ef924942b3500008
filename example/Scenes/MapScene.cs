// A map scene ("scene1".."scene3"), loaded beside "ingame": weather, a bus shelter without rain, ground, sea sound.
using UnityEngine;

public static partial class Scenes
{
    public static void MapScene(string scene)
    {
        SceneChanger weather = Add<SceneChanger>("SceneChanger");
        weather.rain = Obj("Rain", weather.transform);
        weather.smallSnow = Obj("SmallSnow", weather.transform);
        weather.bigSnow = Obj("BigSnow", weather.transform);
        weather.smallSnow.SetActive(false);
        weather.bigSnow.SetActive(false);
        NoRainTrigger shelter = Add<NoRainTrigger>("BusShelter");
        shelter.sceneChanger = weather;
        shelter.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        shelter.transform.position = new Vector3(12, 0, 30);
        GameObject ground = Obj("Ground");
        ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        MultiSceneItem item = MultiSceneManage.GetSingle().nowScene;
        if (item != null)
            item.nowPeopleNumber = 2; // passengers already on the bus at the start
        Add<SceneSoundPlay>("Sea").soundName = scene == "scene2" ? "Water_OceanLoop" : "City_Ambience";
    }
}
