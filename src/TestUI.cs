/*
 * Test driver for the bus mission flow, built on BusMissionManage.single. The mission button and a
 * dark overlay form a chooser that is hidden while a mission moves and shown again once it
 * settles.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUI : MonoBehaviour {
    public Button newMissionButton;
    public int newMissionID = 0;

    public GameObject black;
	// Use this for initialization
	void Start () {
        newMissionButton.onClick.AddListener(OnPlay);
        Invoke("StartGame", 1f);
	}
    
    public void StartGame()
    {
        // If the current mission is waiting to get on, the chooser is shown straight away.
        // Otherwise the next mission is advanced, and the chooser returns and the current mission
        // is reset only after the get-off step calls back.
        if (BusMissionManage.single.nowMissionState == BusMissionState.WaitGetOn)
        {
            ShowChooseMission();
            
            BusMissionManage.single.NowMissionStartWaitGetOn();
        }
        else
        {
            HideChooseMission();
            //先将正式去除状态的任务备战状态更改,并创建对象
            //开始正式去除状态的任务
            BusMissionManage.single.nextMissionStartWaitGetOn();
            //重置之前正式去除状态的任务并开始下一任务状态切换
            BusMissionManage.single.NextMissionStartGetOff(delegate() { 
                ShowChooseMission();
                if (BusMissionManage.single.nowMission!=null)
                {
                    BusMissionManage.single.nowMission.MissionReset();
                }
            }, false);
        }
       
    }

    public void OnPlay()
    {
        HideChooseMission();
        // The chosen ID is loaded as the next mission before the current one gets on. Advancing
        // the next mission, the get-off and resetting the previous mission then run in the
        // completion callbacks, in that order.
        BusMissionManage.single.FillNextMission(newMissionID);
        //开始当前任务穿越时空旅程
        BusMissionManage.single.NowMissionStartGetOn(delegate () {
            //先将正式去除状态的任务备战状态更改,并创建对象
            //开始正式去除状态的任务
            BusMissionManage.single.nextMissionStartWaitGetOn();
            //重置之前正式去除状态的任务并开始下一任务状态切换
            BusMissionManage.single.NextMissionStartGetOff(delegate() {
                if (BusMissionManage.single.previousMission!=null)
                {
                    BusMissionManage.single.previousMission.MissionReset();
                }
                ShowChooseMission();
            }, false);
         
        },true);
    }

    public void ShowChooseMission()
    {
        newMissionButton.gameObject.SetActive(true);
        black.SetActive(true);
    }
    public void HideChooseMission()
    {
        newMissionButton.gameObject.SetActive(false);
        black.SetActive(false);
    }
    public void OnBack()
    {
        Loading.LoadScene("SceneSelect_Test", "Loading");
    }
}
