// The scenes the game loads by name: what the engine would read from each scene file (objects, components, references).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Empties the world, lets Application.LoadLevel build scenes by name, and loads the first one.
    public static void Start(string scene)
    {
        Player.Reset();
        Player.SceneBuilder = Build;
        Application.LoadLevel(scene);
        Player.Frame();
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Cover": Cover(); break;
            case "Garage": Garage(); break;
            case "Loading": LoadingScene(); break;
            case "ingame": Ingame(); break;
            case "scene1": case "scene2": case "scene3": MapScene(scene); break;
            case "AdsTest": AdsTest(); break;
            default: Debug.Log("No scene named " + scene); break;
        }
    }

    // A new object under parent (a scene root when parent is null).
    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }
}
