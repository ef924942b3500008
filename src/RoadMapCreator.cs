/*
 * Builds a road level from tile prefabs laid on a 130-unit grid. The CreatMap editor command picks
 * random tiles up to the easy, medium and hard counts and chains each one from the previous tile's
 * exit direction. It then adds start and end tiles and records each random tile's name, position
 * and angle. At play time CreatLevel rebuilds the level from those recorded lists, and Start then
 * applies the weather setting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoadMapCreator : MonoBehaviour
{
  public List<Vector2> mapIndex = new List<Vector2>();
  public List<Map> loadmap = new List<Map>();

  public GameObject[] maps;

  public int easyCount;
  public int mediumCount;
  public int hardCount;
  int easyCountSave;
  int mediumCountSave;
  int hardCountSave;

  public GameObject startMap;
  public GameObject endMap;

  public int nowIndex = 0;

  public Vector2 nowVec;

  public List<string> mapsName;
  public List<Vector3> mapsPosition;
  public List<Vector3> mapsAnlge;

  public Vector3 startMapPosition;
  public Vector3 endMapPosition;
  public Vector3 startMapAngle;
  public Vector3 endMapAngle;

  public float BestTime;

  public bool autoCreat = true;

  public int roadNumber = 10;

  void Start()
  {
    if (autoCreat)
    {
      CreatLevel();
    }

    // Weather 0, 1 and 2 pick normal, light snow and heavy snow; any other value leaves the scene
    // as it is.
    if (weather == 0)
    {
      FindObjectOfType<SceneChanger>().SetNormal();
    }
    if (weather == 1)
    {
      FindObjectOfType<SceneChanger>().SetSmallSnow();
    }
    if (weather == 2)
    {
      FindObjectOfType<SceneChanger>().SetBigSnow();
    }
  }

  [ContextMenu("保存关卡")]
  void SaveLevel()
  {
  }

  [ContextMenu("加载关卡")]
  void LoadLevel()
  {
    CreatLevel();
  }

  public void CreatLevel()
  {
    // Tiles are matched to prefabs by name. A recorded name with no match in maps is skipped.
    for (int i = 0; i < mapsName.Count; i++)
    {
      for (int j = 0; j < maps.Length; j++)
      {
        if (mapsName[i] == maps[j].name)
        {
          GameObject go = Instantiate(maps[j], mapsPosition[i], Quaternion.Euler(mapsAnlge[i]));
          go.transform.parent = this.transform;
        }
      }
    }
    GameObject startMapgo = Instantiate(startMap, startMapPosition, Quaternion.Euler(startMapAngle));
    startMapgo.transform.parent = this.transform;
    GameObject endMapgo = Instantiate(endMap, endMapPosition, Quaternion.Euler(endMapAngle));
    endMapgo.transform.parent = this.transform;
  }

  [ContextMenu("CreatMap")]
  void CrearWorld()
  {
    Clear();
    easyCountSave = easyCount;
    mediumCountSave = mediumCount;
    hardCountSave = hardCount;

    // CreatOne only decrements counts that are above zero, so they never go negative and the loop
    // ends through the 1000-pass cap.
    int dead = 1000;
    while (easyCountSave >= 0 && mediumCountSave >= 0 && hardCountSave >= 0)
    {
      CreatOne();
      dead--;
      if (dead <= 0)
      {
        break;
      }
    }


    //创建起始地图
    Map startmap = Instantiate(startMap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)).GetComponent<Map>();
    // The start tile goes first in loadmap, at the origin. It is not added to the name lists that
    // CreatLevel replays.
    loadmap.Insert(0, startmap);
    startmap.transform.parent = this.transform;
    startMapPosition = startmap.transform.position;
    startMapAngle = startmap.transform.eulerAngles;

    //创建结束地图
    nowVec += loadmap[loadmap.Count - 1].outMapVec;
    Map endmap = Instantiate(endMap, new Vector3(nowVec.x * 130f, 0, nowVec.y * 130f), Quaternion.Euler(0, 0, 0)).GetComponent<Map>();
    if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
    {
      endmap.transform.localEulerAngles = new Vector3(0, 270, 0);
    }
    if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
    {
      endmap.transform.localEulerAngles = new Vector3(0, 90, 0);
    }
    if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
    {
      endmap.transform.localEulerAngles = new Vector3(0, 180, 0);
    }
    if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
    {
      endmap.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    loadmap.Add(endmap);
    endmap.transform.parent = this.transform;
    endMapPosition = endmap.transform.position;
    endMapAngle = endmap.transform.eulerAngles;


    // Allows 13 seconds per random tile; 8 tiles give 104.
    BestTime = mapsName.Count * 13;


  }


  void Clear()
  {
    nowIndex = 0;
    nowVec = Vector2.zero;

    for (int i = 0; i < loadmap.Count; i++)
    {
      if (loadmap[i] != null)
        DestroyImmediate(loadmap[i].gameObject);
    }
    mapIndex.Clear();
    loadmap.Clear();
    mapsName.Clear();
    mapsPosition.Clear();
    mapsAnlge.Clear();
  }

  public int weather;

  void CreatOne()
  {
    // A tile whose difficulty count is used up is rejected, and this pass adds nothing.
    int needcreat = UnityEngine.Random.Range(0, maps.Length);

    if (maps[needcreat].GetComponent<Map>().easy)
    {
      if (easyCountSave > 0)
      {
        easyCountSave--;
      }
      else
      {
        return;
      }
    }

    if (maps[needcreat].GetComponent<Map>().medium)
    {
      if (mediumCountSave > 0)
      {
        mediumCountSave--;
      }
      else
      {
        return;
      }
    }

    if (maps[needcreat].GetComponent<Map>().hard)
    {
      if (hardCountSave > 0)
      {
        hardCountSave--;
      }
      else
      {
        return;
      }
    }




    Vector2 nextVec;

    // The first tile sits one cell along +y from the start tile at the origin; later tiles step
    // along the previous tile's exit vector. With exit (1,0) after cell (0,2), the next tile lands
    // at (1,2), world position (130, 0, 260).
    if (nowIndex == 0)
    {
      nextVec = new Vector2(0, 1);
    }
    else
    {
      nextVec = loadmap[loadmap.Count - 1].outMapVec;
    }
    nowVec += nextVec;

    Map map = Instantiate(maps[needcreat], new Vector3(nowVec.x * 130f, 0, nowVec.y * 130f), Quaternion.Euler(0, 0, 0)).GetComponent<Map>();
    map.gameObject.name = maps[needcreat].name;
    map.ChooseRotateRandom(nextVec);
    map.transform.parent = this.transform;
    loadmap.Add(map);

    mapIndex.Add(nowVec);

    mapsName.Add(map.gameObject.name);
    mapsPosition.Add(map.transform.position);
    mapsAnlge.Add(map.transform.eulerAngles);


    nowIndex++;
  }
}
