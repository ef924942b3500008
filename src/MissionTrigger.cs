/*
 * Starts the target mission when an object named ParkCube enters the trigger, and after it leaves,
 * hides the mission once delayInvokeTime seconds pass without a return.
 */
using UnityEngine;

public class MissionTrigger : MonoBehaviour {

    public MissionItem targetMissionItem;
    public bool isPlayerIn = false;
    public float delayInvokeTime = 10;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CancelInvoke("DelayHideMission");
            isPlayerIn = true;
            StartMission();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            isPlayerIn = false;
            HideMission();
        }
    }

    public void StartMission()
    {
        targetMissionItem.MissionStart();
    }
    
    public void HideMission()
    {
        CancelInvoke("DelayHideMission");
        Invoke("DelayHideMission", delayInvokeTime);
    }

    void DelayHideMission()
    {
        // Re-entry cancels the pending hide, and this check also keeps a hide from running while
        // the cube is inside.
        if(!isPlayerIn)
        targetMissionItem.HideMission();
    }
}
