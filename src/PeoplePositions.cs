/*
 * Hands out spawn points for passengers getting on and off the bus. Each kind has an empty list
 * and a used list. A random pick moves its Transform from the first list to the second, so the
 * same point is not returned twice unless it is put back into the empty list. Start hides every
 * marker object, and the context-menu commands fill a list from this object's children in the
 * editor.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class PeoplePositions : MonoBehaviour
{
  public List<Transform> emptyGetInPosition = new List<Transform>();    //储存空位置坐标用来生成人
  public List<Transform> usedGetInPositionList = new List<Transform>(); //储存用了的坐标;

  public List<Transform> emptyGetOffPosition = new List<Transform>();    //储存空位置坐标用来生成人
  public List<Transform> usedGetOffPositionList = new List<Transform>(); //储存用了的坐标;

  void Start()
  {
    for (int i = 0; i < emptyGetInPosition.Count; i++)
    {
      emptyGetInPosition[i].gameObject.SetActive(false);
    }
    for (int i = 0; i < emptyGetOffPosition.Count; i++)
    {
      emptyGetOffPosition[i].gameObject.SetActive(false);
    }
  }

  void Update()
  {
  }

  [ContextMenu("GetGetOnPositions")]
  public void GetGetOnPositions()
  {
    // Both commands read the same children, so each list holds whatever this object's children are
    // when the command runs.
    emptyGetInPosition.Clear();
    for (int i = 0; i < transform.childCount; i++)
    {
      emptyGetInPosition.Add(transform.GetChild(i));
    }
  }

  [ContextMenu("GetGetOffPositions")]
  public void GetGetOffPositions()
  {
    emptyGetOffPosition.Clear();
    for (int i = 0; i < transform.childCount; i++)
    {
      emptyGetOffPosition.Add(transform.GetChild(i));
    }
  }

  //随机获取上车乘客的位置
  public Transform RandomGetInPosition()
  {
    // Returns null when no empty point is left.
    Transform temp = null;
    if (emptyGetInPosition.Count > 0)
    {
      temp = emptyGetInPosition[RandomEmptyIndex(emptyGetInPosition)];
      UsePosiiton(temp, ref emptyGetInPosition, ref usedGetInPositionList);
    }
    return temp;
  }

  public Transform RandomGetOffPosition()
  {
    Transform temp = null;
    if (emptyGetOffPosition.Count > 0)
    {
      temp = emptyGetOffPosition[RandomEmptyIndex(emptyGetOffPosition)];
      UsePosiiton(temp, ref emptyGetOffPosition, ref usedGetOffPositionList);
    }
    return temp;
  }

  //生成随机的数字，用来从列表中得到另一个随机的目标位置索引
  public int RandomEmptyIndex(List<Transform> emptyPositionList)
  {
    int index = -1;
    if (emptyPositionList.Count > 0)
    {
      // Drawing from Count*100 and taking the remainder still gives 0 to Count-1. With 3 points, a
      // draw of 205 gives index 1.
      index = (UnityEngine.Random.Range(0, emptyPositionList.Count * 100)) % emptyPositionList.Count;
    }
    return index;
  }

  //使用位置
  public Transform UsePosiiton(Transform targetTransform, ref List<Transform> emptyPositionList, ref List<Transform> usedPosition)
  {
    if (emptyPositionList.Contains(targetTransform))
    {
      emptyPositionList.Remove(targetTransform);
    }
    if (!usedPosition.Contains(targetTransform))
    {
      usedPosition.Add(targetTransform);
    }
    return targetTransform;
  }
}
