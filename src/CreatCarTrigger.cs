/*
 * Spawn point on a road spline that tracks which NPC cars and parked cars overlap it.
 * OnTriggerEnter and OnTriggerExit keep occupyCars and hadCar current. When "CarMainTrigger"
 * enters, the point prunes destroyed cars and asks the traffic system for a car only if both show
 * it free.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CreatCarTrigger : MonoBehaviour {

    public EasyTrafficSystem rootSystem;
    public CurvySplineSegment target;
    public bool hadCar;
    public List<GameObject> occupyCars = new List<GameObject>();


	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Picks the first control point whose TF is at or past tf. For example, tf 0.35 with points at
    /// 0, 0.3 and 0.6 targets 0.6. If no point qualifies, target stays unchanged.
    /// </summary>
    public void GetTarget(CurvySpline road,float tf)
    {
        for(int i = 0; i < road.ControlPoints.Count; i++)
        {
            if(road.ControlPoints[i].TF>=tf)
            {
                target = road.ControlPoints[i];
                break;
            }
        }
        
    }

    
    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.layer==LayerMask.NameToLayer("NpcCar"))
        {
            
            if (occupyCars.Contains(other.gameObject))
            {
                occupyCars.Remove(other.gameObject);
            }
        }

        if(other.gameObject.name=="ParkCube")
        {
            hadCar = false;
        }
    }

    void ClearEmpty()
    {
        for(int i = 0; i < occupyCars.Count; i++)
        {
            if(occupyCars[i]==null)
            {
                occupyCars.RemoveAt(i);
                // Steps back so the element shifted into slot i is also checked.
                i--;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("NpcCar"))
        {
            if (!occupyCars.Contains(other.gameObject))
            {
                occupyCars.Add(other.gameObject);
            }
        }

        if (other.gameObject.name == "ParkCube")
        {
            hadCar = true;
            

            // A positive local z means the parked car faces along this trigger. Otherwise the
            // reported angles are taken with the trigger turned 180 degrees, and the trigger is
            // then turned back.
            if(transform.InverseTransformDirection(other.transform.forward).z>0)
            {
                rootSystem.FreashPoint(transform.position, transform.eulerAngles);
            }
            else
            {
                transform.Rotate(0f, 180f, 0f);
                rootSystem.FreashPoint(transform.position, transform.eulerAngles);
                transform.Rotate(0f, 180f, 0f);
            }
        }

        if (other.gameObject.name == "CarMainTrigger")
        {
            ClearEmpty();
            if(occupyCars.Count==0&&!hadCar)
            {
                rootSystem.CreatCar(this);
            }
        }
    }
}
