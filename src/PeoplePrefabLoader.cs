/*
 * Supplies people prefabs at random without repeats until every one has been used, then starts
 * over. GetSington finds one in the scene or instantiates it from the Resources asset named
 * peoplePrefabLoader, and Awake destroys duplicate objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeoplePrefabLoader : MonoBehaviour
{
  public List<DancePeople> dancePeoplePrefabList_Student = new List<DancePeople>(); //数据中的所有预设物	(列表一)
  public List<DancePeople> usedDancePeoplePrefabList = new List<DancePeople>();     //从 （列表一）获取的预设件在这里

  static PeoplePrefabLoader sington;
  public static PeoplePrefabLoader GetSington()
  {
    if (sington == null)
    {
      sington = FindObjectOfType<PeoplePrefabLoader>();
    }
    if (sington == null)
    {
      sington = ((GameObject)Instantiate(Resources.Load("peoplePrefabLoader"))).GetComponent<PeoplePrefabLoader>();
    }
    return sington;
  }

  public void Awake()
  {
    if (sington == null)
    {
      sington = this;
    }
    else if (sington != this)
    {
      Destroy(this.gameObject);
    }
  }

  public DancePeople RandomDancePeoplePrefab()
  {
    DancePeople temp = null;
    // Once all prefabs are handed out, the used list refills the pool so the cycle restarts.
    if (dancePeoplePrefabList_Student.Count < 1)
    {
      dancePeoplePrefabList_Student.AddRange(usedDancePeoplePrefabList);
      usedDancePeoplePrefabList.Clear();
    }

    // The modulo maps the wider draw back to 0..Count-1.
    temp = dancePeoplePrefabList_Student[Random.Range(0, dancePeoplePrefabList_Student.Count * 100) % dancePeoplePrefabList_Student.Count];
    usedDancePeoplePrefabList.Add(temp);
    dancePeoplePrefabList_Student.Remove(temp);

    return temp;
  }
}
