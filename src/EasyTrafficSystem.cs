/*
 * Holds the road splines, car prefabs and live NPC list for a traffic setup. In the editor, the
 * CreatPoint context menu rebuilds spawn trigger points along every child spline. At runtime those
 * triggers call CreatCar, which spawns a random prefab at the trigger. Spawning is gated by canUse
 * (set one second after Start), a random roll and maxNpc. Roads are deactivated 0.1 seconds after
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;


public class EasyTrafficSystem : MonoBehaviour {
    public CurvySpline[] roads;
    public GameObject[] cars;
    public List<NpcCar> npcList;
    public bool canUse;
    public float creatPointDistance = 10;
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;

    public int maxNpc=10;
	// Use this for initialization
	void Start () {
        Invoke("SetAllRoadNoActive", 0.1f);
        Invoke("SetCanUse", 1f);
	}

    void SetCanUse()
    {
        canUse = true;
    }

    public void ClearCars()
    {
        for (int i = 0; i < npcList.Count; i++)
        {
            if(npcList[i]!=null)
            Destroy(npcList[i].gameObject);
        }

        npcList = new List<NpcCar>();
    }
    

    void SetAllRoadNoActive()
    {
        for(int i = 0; i < roads.Length; i++)
        {
            roads[i].gameObject.SetActive(false);
        }
    }
    void ClearPoints()
    {
        CreatCarTrigger[] pointList = transform.GetComponentsInChildren<CreatCarTrigger>();
        foreach(CreatCarTrigger p in pointList)
        {
            // DestroyImmediate removes old points at once, as needed when this runs from the
            // editor context menu.
            DestroyImmediate(p.gameObject);
        }
        
    }
    [ContextMenu("CreatPoint")]
    void CreatPoints()
    {
        ClearPoints();
        roads = transform.GetComponentsInChildren<CurvySpline>();
        for (int i=0;i<roads.Length;i++)
        {
            roads[i].Refresh();
            float dis = 0;
            float tf = roads[i].DistanceToTF(dis);
            // Points are laid every creatPointDistance units of length. With distance 10 on a road
            // 35 long, they land at 0, 10, 20 and 30. The loop ends once tf reaches 1.
            while(tf<1)
            {
                GameObject tempPoint = (GameObject)Instantiate(Resources.Load("CarTriggerPoint"));
                tempPoint.name = "CarTriggerPoint";
                tempPoint.transform.parent = transform;
                tempPoint.GetComponent<CreatCarTrigger>().rootSystem = this;
                tempPoint.GetComponent<CreatCarTrigger>().GetTarget(roads[i], tf);
                tempPoint.transform.position = roads[i].ToWorldPosition(roads[i].GetExtrusionPoint(tf, 0f, 0f));
                tempPoint.transform.forward = roads[i].GetTangent(tf);
                dis += creatPointDistance;
                tf = roads[i].DistanceToTF(dis);
            }
        }
    }


    public void FreashPoint(Vector3 targetPosition,Vector3 targetAngle)
    {
        oldCarPosition = targetPosition;
        oldCarAngle = targetAngle;
    }

    public void CreatCar(CreatCarTrigger creatPoint)
    {
        if(!canUse)
        {
            return;
        }

        // The integer Range returns 0 to 99, so only 31 to 99 pass: 69 in 100 calls try to spawn.
        if (Random.Range(0, 100) > 30)
        {
            

            // Destroyed cars compare equal to null, so they are dropped before the count is
            // checked against maxNpc.
            for (int i = 0; i < npcList.Count; i++)
            {
                if (npcList[i] == null)
                {

                    npcList.RemoveAt(i);
                    i--;
                }
            }
            if (npcList.Count < maxNpc)
            {
                GameObject go = Instantiate(cars[Random.Range(0, cars.Length)]);
                go.transform.position = creatPoint.transform.position;
                go.transform.forward = creatPoint.transform.forward;
                // The new car drives toward the control point the trigger picked in GetTarget.
                go.GetComponent<NpcCar>().target = creatPoint.target;

                npcList.Add(go.GetComponent<NpcCar>());
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
