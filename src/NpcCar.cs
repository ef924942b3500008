/*
 * Drives an NPC car along spline control points each frame while in the run state. Run steers
 * toward target, eases its tilt to the ground under it and moves forward at nowSpeed. It advances
 * target when within 6 flat units and brakes when either forward ray hits barrierLayer. A
 * collision with a Rigidbody stops the car in the hit state for hitSleepTime seconds before
 * ChangeToRun resumes it. Leaving "CarMainTrigger" destroys the car.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using DG.Tweening;

public class NpcCar : MonoBehaviour {
    public enum NpcCarState
    {
        run,
        hit,
        pause
    }

    public enum wheelRotate
    {
        x,
        y,
        z
    }

    public CurvySplineSegment target;
    public float rayDistance = 0.5f;
    public Transform ray;
    public Transform ray2;
    public float speed=5;

    public LayerMask groundLayer;
    public LayerMask barrierLayer;
    public NpcCarState state;
    public float nowSpeed;
    public float hitSleepTime=5;
    public Transform[] wheels;
    public wheelRotate wheelRotates;
    Vector3 point1;
    Vector3 point2;

    // Use this for initialization
    void Start () {
        nowSpeed = speed;
    }
	
	// Update is called once per frame
	void Update () {
        if(state==NpcCarState.run)
        {
            Run();
        }
	}

    

    bool DetectBarrier()
    {
        if (ray&&Physics.Raycast(ray.position, ray.forward, rayDistance, barrierLayer))
        {
            return true;
        }

        if(ray2&&Physics.Raycast(ray2.position,ray2.forward,rayDistance,barrierLayer))
        {
            return true;
        }
        else
        {
            return false;
        }

        
    }

    
    void Pause()
    {

    }
    

    void Run()
    {
        // Sleeping the Rigidbody each frame keeps physics from moving the car, whose motion comes
        // from direct transform changes below.
        GetComponent<Rigidbody>().Sleep();
        // Turns gradually: at 60 fps, each frame closes about 3% of the gap toward the direction
        // of target.
        transform.forward = Vector3.Lerp(transform.forward, (target.transform.position - transform.position).normalized, 2 * Time.deltaTime);

        
        RaycastHit groundHit;
        // The ray starts 10 units above the car and reaches 20, so ground up to 10 units below is
        // found.
        if (Physics.Raycast(transform.position + transform.up * 10, -transform.up, out groundHit, 20f, groundLayer))
        {
            // The yaw is saved, up is set to the ground normal and the yaw is reapplied. The
            // result serves only as a goal: the old rotation is restored and blended toward it,
            // while position snaps to the hit point at once.
            float tempAngle = transform.eulerAngles.y;
            Quaternion oldRotation = transform.rotation;

            

            transform.up = groundHit.normal;
            transform.position = groundHit.point;
            transform.Rotate(0, tempAngle, 0);

            Quaternion newRotation = transform.rotation;
            transform.rotation = oldRotation;
            transform.rotation = Quaternion.Lerp(transform.rotation,newRotation, 5 * Time.deltaTime);
            
        }

        transform.Translate(0, 0,nowSpeed*Time.deltaTime);
        if (DetectReachTarget())
        {
            // At a spline's last control point, the next target comes from a TrafficPointInfo on
            // it if present, otherwise from a TrafficCrossPointInfo.
            if(target.IsLastControlPoint)
            {
                if (target.GetComponent<TrafficPointInfo>())
                {
                   
                    target = target.GetComponent<TrafficPointInfo>().GetNextTarget();
                }
                else
                {
                    
                    target = target.GetComponent<TrafficCrossPointInfo>().GetNextTarget();
                }
            }
            else
            {
                target = target.NextControlPoint;
            }
        }


        

        if (DetectBarrier())
        {
            

            // Braking is ten times faster than accelerating: from speed 5 the car stops in about
            // 0.17 s but needs about 1.7 s to regain it.
            nowSpeed = Mathf.MoveTowards(nowSpeed, 0, 30 * Time.deltaTime);
        }
        else
        {
            
            nowSpeed = Mathf.MoveTowards(nowSpeed, speed, 3 * Time.deltaTime);
        }

        for(int i = 0; i < wheels.Length; i++)
        {
            if (wheelRotates == wheelRotate.x)
            {
                // Wheels spin 100 degrees per second per unit of speed about the chosen local
                // axis.
                wheels[i].transform.Rotate(nowSpeed * Time.deltaTime * 100f, 0f, 0f);
            }
            if (wheelRotates == wheelRotate.y)
            {
                wheels[i].transform.Rotate(0f, nowSpeed * Time.deltaTime * 100f, 0f);
            }
            if (wheelRotates == wheelRotate.z)
            {
                wheels[i].transform.Rotate(0f, 0f, nowSpeed * Time.deltaTime * 100f);
            }
        }


    }

    bool DetectReachTarget()
    {
        point1 = transform.position;
        point2 = target.transform.position;
        // Heights are zeroed so only horizontal distance counts.
        point1.y = 0;
        point2.y = 0;

        if (Vector3.Distance(point1, point2) < 6)
        {

            return true;
        }
        else
        {
            return false;
        }
    }

    void Hit()
    {

    }
    
    void OnCollisionEnter(Collision collision)
    {

        
        // Only collisions while running count, so hits during the pause do not queue more
        // ChangeToRun calls.
        if(state==NpcCarState.run)
        if (collision.rigidbody != null)
        {

            
            nowSpeed = 0;
            state = NpcCarState.hit;
            Invoke("ChangeToRun", hitSleepTime);
        }
    }

    private void OnDrawGizmos()
    {
        if(ray!=null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(ray.position,ray.position+ray.forward*rayDistance);
        }
        if(ray2!=null)
        Gizmos.DrawLine(ray2.position, ray2.position + ray2.forward*rayDistance);
    }

    void ChangeToRun()
    {
        state = NpcCarState.run;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "CarMainTrigger")
        {
            Destroy(gameObject);
        }
        
    }
}
