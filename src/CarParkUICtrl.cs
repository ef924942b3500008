/*
 * Runs the in-game bus UI. Start hides the mission map after 0.3 s, destroys the black mask after
 * 0.5 s, posts a "FreashCtrl" notification and calls StartGame after 1 s. StartGame and
 * goNextSationEvent chain BusMissionManage callbacks in order: get on, get off, reward info, level
 * rating, then back to mission choice. Along the way they move the follow camera between the
 * player's car and a scene-select panel anchored at the next mission. HideGameUI and ShowGameUI
 * switch the car controls and every gameUIControl object together. Update rewrites the clock and
 * passenger text every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using eeGames.Widget;
using UnityStandardAssets.ImageEffects;
/// <summary>
/// 主UI控制
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public CarParkGameRule gameRule;
    public MissionInfoUI missionInfoUI;

    public Text gameTimeText;
    public Text infoText;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;

    public Text starBonue;
    public Text timeBonus;
    public Text goodsBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;
    public Text goodInfo;
    public Text bestTime;

    public GameObject blackmask;

    /// <summary>
    /// Set by OpenFail after it shows the panel, so later calls do nothing; this class never clears
    /// it.
    /// </summary>
    public bool isShowFail;

    public bool isstart = true;
    public List<GameObject> gameUIControl = new List<GameObject>();

    public GameObject[] ctrls;

    public TwoStateButton[] cameraButtons;

    public Button skipWalkingAnimationButton;

    public Text passenge;

    public Text cashAnimText;
    public GetRewardAnim cashAnim;

    void Start()
    {
        // Both the hide and the mask removal finish before StartGame runs at the 1 s mark, so
        // StartGame's first-mission branch reopens the map itself.
        DOVirtual.DelayedCall(0.3f, delegate { missionUiControl.gameObject.SetActive(false); });
        Destroy(blackmask, 0.5f);
        FreashCtrl();
        Invoke("StartGame", 1);
    }
    public MapSelectUIControl missionUiControl;//关卡选择UI的几个状态下的游戏物体
    public Transform sceneSelectPanel;

    public WidgetManager widgetManager;
    public Blur blurEffect;

    public GameObject tip;

    /// <summary>
    /// The PlayerPrefs key "FristTimeTip"+num is a show-once flag. For example, num 2 uses key
    /// FristTimeTip2 and loads prefab IngameTip2. The instance is kept in tip so destroyTip can
    /// remove it.
    /// </summary>
    public void showleve1Tip(int num)
    {
        if (PlayerPrefs.GetInt("FristTimeTip" + num, 0) == 0)
        {
            PlayerPrefs.SetInt("FristTimeTip" + num, 1);
            tip = (GameObject)Instantiate(Resources.Load("IngameTip" + num));

        }
    }
    public void destroyTip()
    {
        if (tip != null)
        {
            Destroy(tip);
        }
    }
    /// <summary>
    /// 前往场景选择前的动画
    /// </summary>
    public void changeCameraToScenePanel()
    {
        stopCar();
        HideGameUI();
        sceneSelectPanel.gameObject.SetActive(true);
        // The cast requires nextMission to be a BusMissionItem. Reparenting and zeroing the local
        // pose places the panel exactly at that mission's inSceneUIPosition anchor.
        sceneSelectPanel.parent = (BusMissionManage.single.nextMission as BusMissionItem).inSceneUIPosition;
        sceneSelectPanel.localPosition = Vector3.zero;
        sceneSelectPanel.localRotation = Quaternion.Euler(Vector3.zero);
        // The target is set before the camera switch, so "UiCamera" frames the panel and not the
        // car.
        gameRule.followCamera.target = sceneSelectPanel;
        gameRule.followCamera.ChangeCameraByName("UiCamera", true);
        GetComponent<GarageRedShow>().FreshState();
    }



    /// <summary>
    /// 切换回玩家的小车
    /// </summary>
    public void changeCameraToCar()
    {
        sceneSelectPanel.gameObject.SetActive(false);
        gameRule.followCamera.target = gameRule.userCar.transform;
        // Returns to the first entry of cameraList, whichever view was active before.
        gameRule.followCamera.ChangeCameraByName(gameRule.cameraList[0], true);
    }

    public void stopCar()
    {
        // Both the rigidbody velocity and the car's own speed field are zeroed, so neither physics
        // nor the car script carries momentum into the panel view.
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        CarParkGameRule.single.userCar.speed = 0;
    }

    /// <summary>
    /// 打开关卡选择面板
    /// </summary>
    public void openMissionMapPanel()
    {
        // Kinematic freezes the car while the map is open; closeMissionMapPanel turns it back off.
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        destroyTip();
        HideGameUI();
        missionUiControl.gameObject.SetActive(true);
        missionUiControl.bgObj.SetActive(false);
        UITween.HideTween("next");

        blurEffect.enabled = true;
        missionUiControl.bgObj.SetActive(true);
        MapSelectCreater.single.openInitMissionPanel();


    }
    /// <summary>
    /// 关闭地图选择面板
    /// </summary>
    public void closeMissionMapPanel()
    {
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;

        // bgObj is switched off, then on again after its parent is disabled, so it is already
        // active the next time the map opens.
        missionUiControl.bgObj.SetActive(false);
        destroyTip();
        missionUiControl.gameObject.SetActive(false);
        missionUiControl.bgObj.SetActive(true);
        blurEffect.enabled = false;


    }


    public void showtip2()
    {
        if (PlayerPrefs.GetInt("Tip2show", 0) == 0)
        {
            PlayerPrefs.SetInt("Tip2show", 1);
            tip = (GameObject)Instantiate(Resources.Load("Tip2"));

        }
    }
    /// <summary>
    /// 前往下一关卡（点击第二阶段开始后触发）
    /// </summary>
    public void goNextSationEvent()
    {
        Debug.LogError("enter the game go next station event");
        closeMissionMapPanel();
        destroyTip();
        CarParkGameRule.single.ShowGoAd();
        MapSelectCreater.single.refreshMiniMapPoint(false);
        // The next mission is filled from the mission number picked on the map.
        BusMissionManage.single.FillNextMission(MapSelectCreater.single.currentMissionNum);

        changeCameraToCar();

        // These callbacks run in sequence. After boarding, the UI and tip show and the next
        // mission waits for passengers. After drop-off, the previous mission is reset, the UI is
        // hidden, reward info is shown, then the rating, and finally the mission choice panel.
        BusMissionManage.single.NowMissionStartGetOn(() =>
        {
            ShowGameUI();
            showtip2();

            BusMissionManage.single.nextMissionStartWaitGetOn();
            BusMissionManage.single.NextMissionStartGetOff(() =>
            {
                if (BusMissionManage.single.previousMission != null)
                {
                    BusMissionManage.single.previousMission.MissionReset();
                }
                HideGameUI();
                showReward.ShowInfo(() =>
                {
                    showLevelRate(ShowChooseMission);
                });
            }, false);
        }, true);

    }



    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        //第一关
        if (BusMissionManage.single.nowMissionState == BusMissionState.WaitGetOn)
        {
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = true;
            CarParkGameRule.single.hasPlayAd = false;
            changeCameraToScenePanel();
            HideGameUI();
            openMissionMapPanel();
            MapSelectCreater.single.initMapPosition();
            showleve1Tip(2);
            BusMissionManage.single.NowMissionStartWaitGetOn();
        }
        else
        {
            CarParkGameRule.single.hasPlayAd = true;
            HideChooseMission();
            BusMissionManage.single.nextMissionStartWaitGetOn();
            MapSelectCreater.single.refreshMiniMapPoint(true);
            BusMissionManage.single.NextMissionStartGetOff(() =>
            {
                showReward.ShowInfo(() =>
                {
                    showLevelRate(ShowChooseMission);
                });
                if (BusMissionManage.single.previousMission != null)
                {
                    BusMissionManage.single.previousMission.MissionReset();
                }
            }, false);
        }
    }

    public void showLevelRate(UnityAction callback)
    {
        // The rating key is the played-level count plus one, as text; for example, 4 played levels
        // gives "5".
        RatemeLevelHandler.GetInstance().CompleteLevel((RatemeLevelHandler.PlayedLevelCount() + 1).ToString(), callback);
    }

    /// <summary>
    /// 展开关卡选择面板
    /// </summary>
    public void ShowChooseMission()
    {
        changeCameraToScenePanel();
    }


    /// <summary>
    /// 隐藏关卡选择面板
    /// </summary>
    public void HideChooseMission()
    {
        missionUiControl.gameObject.SetActive(false);
        changeCameraToCar();
    }

    /// <summary>
    /// 打开暂停面板
    /// </summary>
    public void OpenPause()
    {
        pause.SetActive(true);

        UITween.ShowTween("Pause");
    }

    /// <summary>
    /// 关闭暂停界面
    /// </summary>
    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        // The hide tween gets 0.5 s to play before the panel is deactivated.
        DOVirtual.DelayedCall(0.5f, delegate
        {
            pause.SetActive(false);
        });
    }

    /// <summary>
    /// 打开失败面板
    /// </summary>
    public void OpenFail()
    {
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }

    public void FreashCtrl()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashCtrl");
    }
    /// <summary> 
    /// 打开胜利面板
    /// </summary>
    public void OpenWin()
    {
        Debug.Log(">>>>>>>>>OpenWin");
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    /// <summary>
    /// Whole minutes, then leftover whole seconds, each padded to two digits. For example, 125.7
    /// gives minute 2 and second (int)5.7 = 5, so "02:05".
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int minute = (int)(mtime / 60);
        int second = (int)(mtime - minute * 60);
        return minute.ToString("00") + ":" + second.ToString("00");
    }


    public int nowGameGetMoney;
    /// <summary>
    /// Only the time bonus is stored in nowGameGetMoney. The total adds Personbonus, which has no
    /// field of its own. Both info strings must hold a comma, as "label,detail": the part before it
    /// goes to the Text, the part after to a Text under its first child. Without a comma, index 1
    /// throws.
    /// </summary>
    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB, int Personbonus)
    {
        nowGameGetMoney = timeB;
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        totalBonus.text = string.Empty + (starB + timeB + Personbonus);

        string[] starsinfoBtem = starsinfoB.Split(',');
        starInfo.text = starsinfoBtem[0];
        starInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = starsinfoBtem[1];
        timeInfo.text = timeinfoB;


        // After this split, timeInfo shows only the part before the comma, replacing the full
        // string set just above.
        string[] timeinfoBtem = timeinfoB.Split(',');
        timeInfo.text = timeinfoBtem[0];
        timeInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = timeinfoBtem[1];
    }

    /// <summary>
    /// goodInfo_ uses the same "label,detail" comma format as SetWinInfo and fails the same way
    /// without a comma.
    /// </summary>
    public void SetGoodInfo(int goodNumber_, string goodInfo_)
    {

        goodsBonus.text = goodNumber_.ToString();

        string[] goodInfoBtem = goodInfo_.Split(',');
        goodInfo.text = goodInfoBtem[0];
        goodInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = goodInfoBtem[1];

    }

    void Update()
    {
        FreashTime();
    }

    public Text OverInfo;

    /// <summary>
    /// The same message goes to both the in-game text and OverInfo before the "ShowInfo" tween
    /// plays.
    /// </summary>
    public void ShowInfo(string info)
    {
        infoText.text = info;
        OverInfo.text = info;
        UITween.ShowTween("ShowInfo");
    }

    /// <summary>
    /// 显示任务信息
    /// </summary>
    /// <param name="info"></param>
    /// <param name="issuccess"></param>
    public void ShowMissionInfo(string info, bool issuccess)
    {
        missionInfoUI.ShowInfo(info, issuccess);
    }

    /// <summary>
    /// Uses the same minute and second maths as GetTimeString on gameRule.time. Passenger text is
    /// updated only while busRoadInfo is set.
    /// </summary>
    void FreashTime()
    {
        int minute = (int)(gameRule.time / 60);
        int second = (int)(gameRule.time - minute * 60);
        gameTimeText.text = minute.ToString("00") + ":" + second.ToString("00");
        if (CarParkGameRule.single.busRoadInfo != null)
        {
            passenge.text = CarParkGameRule.single.busRoadInfo.PeopleInfoStr;
        }
    }

    /// <summary>
    /// 显示游戏ui
    /// </summary>
    public void ShowGameUI()
    {
        print("showgameui***************");
        CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl>().carControlUi.gameObject.SetActive(true);
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(true);
        }
    }


    /// <summary>
    /// 隐藏游戏UI
    /// </summary>
    public void HideGameUI()
    {
        print("hidegameui***************");
        // The oil panel is destroyed every time the game UI hides, not just hidden.
        oilShowObj.destroyOilShowPanel();
        CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl>().carControlUi.gameObject.SetActive(false);
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(false);
        }
    }
    /// <summary>
    /// The "+N" text and the animation start at once. The money is added only after
    /// cashAnim.animTime, so the balance changes as the animation ends; for example, reward 50
    /// shows "+50".
    /// </summary>
    public void ShowReward(int reward)
    {
        cashAnimText.text = "+" + reward.ToString();
        cashAnim.PlayAnim();
        DOVirtual.DelayedCall(cashAnim.animTime, delegate ()
        {
            Main.Sington().GetUserData().money += reward;
        });
    }

    public OiShowlPanel oilShowObj;

    public ShowRewardInfoFill showReward;


}
