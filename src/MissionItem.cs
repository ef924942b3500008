/*
 * Base mission whose state lives in the isActive and isComplete flags and is mirrored in the
 * GameObject name. Init restores nodeName, start appends a running mark and complete appends a
 * done mark. Start runs init and, with isAutoStart, starts the mission at once; subclasses
 * override these lifecycle hooks.
 */
using UnityEngine;

public class MissionItem : EasyPrefabExData {
	public int ID = 0;
    public bool isAutoStart = false;
    public bool isActive = false;
    public bool isComplete = false;
    public string nodeName = string.Empty;
    public float waitResetTime = 10;
    public override void GetExData()
    {
        base.GetExData();
        nodeName = gameObject.name;
        RegisterValue<string>(nodeName, "nodeName");
    }

    public override void SetExData(System.Collections.Generic.List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
    }

    // Use this for initialization
    public void Start () {
        MissionInit();
        if (isAutoStart)
        {
            MissionStart();
        }
	}

    public virtual void MissionInit()
    {
        name = nodeName;
    }
    
    public virtual void MissionStart()
    {
        isActive = true;
        name = nodeName + "--Running...";
    }
    
    public virtual void MissionComplete()
    {
        name = nodeName + "--Done";
        isActive = false;
        isComplete = true;
    }

    /// <summary>
    /// Reset only restores the name; isActive and isComplete keep their values unless an override
    /// clears them.
    /// </summary>
    public virtual void MissionReset()
    {
        MissionInit();
    }

    public virtual void HideMission()
    {

    }

    public virtual void ShowMission()
    {

    }

    /// <summary>
    /// Copies are placed at the parent's origin with zero rotation and unit scale, and are set
    /// active even if the source is inactive.
    /// </summary>
    public GameObject CopyObj(GameObject _obj, Transform _parent)
    {
        GameObject go = Instantiate(_obj);
        go.transform.SetParent(_parent);
        go.SetActive(true);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        return go;
    }

}
