/*
 * Runs one driving level. Awake loads the scene stored in user data, copies the level number,
 * publishes this instance in single, applies sandbox settings and fades in from black; Start then
 * spawns the bus in sandbox mode, attaches the follow camera, and starts the music, the star-time
 * coroutine and the once-a-second arrow refresh. Update counts time down and raises the timeout
 * failure, while the MissionComplete notification leads to the win screen, which awards stars and
 * money. Pause, slow motion, failure, win and scene exits all go through TimeManager.scale, and
 * the chosen camera index persists in PlayerPrefs under "NowCamera".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CnControls;

public class CarParkGameRule : MonoBehaviour {
    /// <summary>
    /// Overwritten in Awake with the user's current level, so the inspector value never survives
    /// into play.
    /// </summary>
    public int level = 1;
	
    public TruckUi truckUI;
    public SmoothFollow followCamera;
    public InGameMission ingameMission;
    /// <summary>
    /// When true, stepping past either end of a playlist in PlayNextMuisc stops the music instead
    /// of wrapping around.
    /// </summary>
    public bool enableCloseByRadioButton = true;
    public MissionArrow arrow;
    /// <summary>
    /// Passed to GetNearestTarget each refresh; while true, a null result switches the arrow back
    /// to the main (green) target.
    /// </summary>
    public bool arrowLookOther;

    // 第一人称视角名称。
    public string firstCameraViewName = "FristCamera";

    public GameObject player;
    public RCCCarControllerV2 userCar;
    public BusRoadInfo busRoadInfo;
    public bool decreaseTime = true;
    public Rigidbody userCarRigidbody;
    /// <summary>
    /// Remaining seconds. It counts down in Update only while decreaseTime is set and the game
    /// isn't paused, and reaching zero fails the level. DetactTime and the win screen compare it
    /// against the star thresholds.
    /// </summary>
    public float time = 100f;
    public float hp = 3f;
    public string nowCameraName;
    public CarParkUICtrl uiCtrl;
    /// <summary>
    /// Index into cameraList, mirrored into PlayerPrefs "NowCamera" so ResetCamera can restore it.
    /// </summary>
    public int nowCameraIndex;
    public bool loadExcelData;
    public float carInitUpOffset = 3f;
    public bool forceToZeroSpeedWithEmptyOil = true;
    public int freeModeMissionReward = 1000;
    public int checkPointReward = 1000;

    public bool isFail;
    public bool isWin;
    public int missionCount;
    public GameObject finalPoint;
    public bool EditorLevel;
    private int nowGoods;
    public string[] cameraList;
    public static CarParkGameRule single;
    public bool isSandBoxMode = true;
    /// <summary>
    /// Star bonus and newly earned star count, written by the win screen only when the star count
    /// improves; otherwise they keep their previous values (0 at first).
    /// </summary>
    private int bonue;
    private int getnewstart;
    public int peopleRewardOnePeople = 100;

    /// <summary>
    /// True only when a follow camera exists and its current follow data carries the first-person
    /// view name.
    /// </summary>
    public bool IsInFirstView
    {
        get
        {
            if (followCamera != null && firstCameraViewName == followCamera.nowFollowData.name)
            {
                return true;
            }

            return false;
        }
    }

    [ContextMenu("SetScene")]
    public void SetScene()
    {
        Main.Sington().GetUserData().nowScene = "scene1";
    }

    void Awake()
    {
        // The stored scene loads before level and single are set, and before any sandbox settings
        // are applied.
        MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);

        level = Main.Sington().GetUserData().nowlevel;

        single = this;
        SetMode();

        // All three prefs are set to 1 on every level load, so FreshTip's check for a value of 0
        // no longer shows the tip after any level has been entered.
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
        PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);

        blackPanel.gameObject.SetActive(true);
        // Fades the black overlay to transparent over 3 seconds, then BlackPanelChangeOver hides
        // it.
        blackPanel.DOColor(new Color(0, 0, 0, 0), 3).OnComplete(BlackPanelChangeOver);
    }

    /// <summary>
    /// Reward paid again by SuccessGetAdditionRewoard. It stays 1000 until a win screen replaces it
    /// with the time plus passenger reward.
    /// </summary>
    private int bonusReward = 1000;
    public void BlackPanelChangeOver()
    {
        blackPanel.gameObject.SetActive(false);
    }

    public void ShowAD()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
    }

    public void SetMode()
    {
        // Only sandbox mode changes anything; otherwise the inspector values for the mode objects
        // and decreaseTime stand.
        if (isSandBoxMode)
        {
            isFreeMode = true;
            this.freeModeShow.SetActive(true);
            this.proModeShow.SetActive(false);
            this.decreaseTime = false;
        }
    }



    public void FreshTip()
    {
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            if (PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode) == 0)
            {
                freeModeUnLockTip.SetActive(true);
            }
        }
        else
        {
            freeModeUnLockTip.SetActive(false);
        }
    }

    void Start() {
        // Registers this object for "MissionComplete" notifications, which match the
        // MissionComplete handler below.
        ToggleSkipButton(false);
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");

        if (isSandBoxMode)
        {
            // With time fixed at 1 and no countdown, sandbox play never times out.
            time = 1;
            decreaseTime = false;

            // The bus prefab is picked by the user's car name under Resources/Bus. Its own
            // transform, raised by carInitUpOffset, is the default spawn pose.
            GameObject busCar = Resources.Load<GameObject>("Bus/" + Main.Sington().GetUserData().nowcar);            
            Vector3 initPos = busCar.transform.position + Vector3.up * carInitUpOffset;
            Quaternion initAngle = busCar.transform.rotation;

            // The per-scene level prefab is built with AutoCreat off, so its assets load only
            // through this explicit LoadAsset call.
            levelCreator = ((GameObject)GameObject.Instantiate(Resources.Load("Level/Level_SandBoxMode_" + Main.Sington().GetUserData().nowScene))).GetComponent<EasyPrefabNode>();
            levelCreator.AutoCreat = false;
            levelCreator.LoadAsset();
            if (levelCreator != null)
            {
                carStartPosition = levelCreator.GetComponentInChildren<SetCarPositionNode>();
            }

            Debug.Log(MultiSceneManage.GetSingle().nowScene.name);
            // The level's start node is used on the first visit to this scene (tracked by a
            // per-scene pref) or when the stored position is the zero vector. That pose is also
            // stored so that later loads resume from it.
            if (PlayerPrefs.GetInt("FristTimeFreeModeEnterGame" + MultiSceneManage.GetSingle().nowScene.sceneName, 0) == 0
                || MultiSceneManage.GetSingle().nowScene.oldCarPosition() == Vector3.zero)
            {
                PlayerPrefs.SetInt("FristTimeFreeModeEnterGame" + MultiSceneManage.GetSingle().nowScene.sceneName, 1);
                // 重设初始车的开始位置出现点。
                if (carStartPosition != null)
                {
                    initPos = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
                    initAngle = carStartPosition.transform.rotation;

                    MultiSceneManage.GetSingle().nowScene.StoreCarPosition(initPos, initAngle.eulerAngles);
                }
            }
            GameObject userBus = GameObject.Instantiate(busCar, initPos, initAngle);
            userCar = userBus.GetComponent<RCCCarControllerV2>();
            busRoadInfo = userCar.GetComponentInChildren<BusRoadInfo>();

            // The scene manager's stored pose then overrides the spawn pose, so the bus appears
            // wherever the position was last stored.
            userBus.transform.position = MultiSceneManage.GetSingle().nowScene.oldCarPosition();
            userBus.transform.eulerAngles = MultiSceneManage.GetSingle().nowScene.oldCarAngle();
            // Clears any motion the rigidbody might otherwise keep from the prefab.
            userBus.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            userBus.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // The controller is switched on only after half a second, once the bus has been
            // placed.
            ToggleUserCarEnable(true, 0.5f);
        }
        // Runs in both modes; outside sandbox mode userCar must already be assigned in the
        // inspector.
        followCamera.target = userCar.transform;
        foreach (OverrideLanvozaCamera lanvozaCamera in userCar.GetComponents<OverrideLanvozaCamera>())
        {
            lanvozaCamera.OverrideTargetData(followCamera);
        }

        // Every level starts with the green main arrow and camera index 0, and that index is
        // written to PlayerPrefs.
        ChangeToLookMain();
        nowCameraIndex = 0;
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);

        followCamera.ChangeCameraByName(cameraList[nowCameraIndex], true);

        Invoke("PlayMusic", 0.5f);
        // Counted once here, so mission points tagged later are not included.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;

        StartCoroutine(DetactTime());

        InvokeRepeating("FreashLookTarget", 0.1f, 1f);

    }

    public void StartTime()
    {
    }

    public void ToggleUserCarEnable(bool flag, float delayTime = 0)
    {
        if (delayTime > 0)
        {
            DOVirtual.DelayedCall(delayTime, () =>
            {
                userCar.enabled = flag;
            });
        }
        else
        {
            userCar.enabled = flag;
        }
    }

    void OnDestroy()
    {
    }

    public void StorePosition()
    {
    }

    public void OnResetPosition()
    {

        // Places the car 3 units above the traffic system's stored position, e.g. (10, 0, 5)
        // becomes (10, 3, 5), and zeroes speed and linear velocity; angular velocity is left as it
        // is.
        Vector3 targetpos = new Vector3(trafficSystem.oldCarPosition.x, trafficSystem.oldCarPosition.y + 3, trafficSystem.oldCarPosition.z);
        userCar.transform.position = targetpos;
        userCar.transform.eulerAngles = trafficSystem.oldCarAngle;
        userCar.speed = 0;
        userCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }

    private void FreashLookTarget()
    {
        arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, arrowLookOther);
        if (arrowLookOther && arrow.lookTarget == null)
        {
            ChangeToLookMain();
        }
    }

    public void ChangeToLookOther()
    {
        arrow.ChangeColor(Color.red);
        arrowLookOther = true;
    }

    public void ChangeToLookMain()
    {
        arrow.ChangeColor(Color.green);
        arrowLookOther = false;
    }

    public void CarDead()
    {
        // After one second the camera is detached from the wreck, and the accident sequence
        // follows.
        Invoke("DeadAndSetCameraFix", 1f);
    }

    void DeadAndSetCameraFix()
    {
        // The empty object holds the car's pose at that moment, so the camera stays put even if
        // the car keeps moving.
        GameObject theFix = new GameObject();
        theFix.transform.position = userCar.transform.position;
        theFix.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = theFix.transform;
        followCamera.ChangeCameraByName("CarBack", true);
        followCamera.nowFollowData.useShake = false;


        ShowOutSideOver();

    }

    float s1Time;
    float s2Time;
    float s3Time;

    /// <summary>
    /// Waits frame by frame for time to drop past each threshold in turn: g3st, then g2st, then
    /// g1st. Each crossing hides that star and shows the next target. For example, with thresholds
    /// 60, 40 and 20 and time at 100, star 3 hides when time reaches 60 and the display switches to
    /// 40. A threshold that is already passed ends its wait at once.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);

        while (time > s3Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);

        while (time > s2Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    public string[] MusicList;
    public string[] MusicList_FreeMode;
    public int nowMuiscIndex;
    /// <summary>
    /// Example with three clips and enableCloseByRadioButton false: from index 2, a step of 1 gives
    /// 3, which wraps to (3 + 3) % 3 = 0 and restarts the playlist; a step of -1 from 0 gives (-1 +
    /// 3) % 3 = 2.
    /// </summary>
    public string PlayNextMuisc(int step = 1)
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            nowMuiscIndex += step;
            if (!enableCloseByRadioButton)
            {
                nowMuiscIndex = (nowMuiscIndex + MusicList_FreeMode.Length) % MusicList_FreeMode.Length;
            }

            // Otherwise stepping past either end stops the playlist and sets the index to -1, so the
            // next step of 1 lands on 0 and restarts the playlist.
            if (nowMuiscIndex >= 0 && nowMuiscIndex < MusicList_FreeMode.Length)
            {
                // Index 0 restarts the named playlist before its clip is triggered.
                if (nowMuiscIndex == 0)
                {
                    DarkTonic.MasterAudio.MasterAudio.StartPlaylist("PlaylistController", "Freemode");
                }
                DarkTonic.MasterAudio.MasterAudio.TriggerPlaylistClip("PlaylistController", MusicList_FreeMode[nowMuiscIndex]);
                return MusicList_FreeMode[nowMuiscIndex];
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.StopPlaylist("PlaylistController");
                nowMuiscIndex = -1;
                return string.Empty;
            }
        }
        else
        {
            // Same stepping rules, using the in-game list and playlist.
            nowMuiscIndex += step;
            if (!enableCloseByRadioButton)
            {
                nowMuiscIndex = (nowMuiscIndex + MusicList.Length) % MusicList.Length;
            }
            if (nowMuiscIndex >= 0 && nowMuiscIndex < MusicList.Length)
            {
                if (nowMuiscIndex == 0)
                {
                    DarkTonic.MasterAudio.MasterAudio.StartPlaylist("PlaylistController", "InGame");
                }
                DarkTonic.MasterAudio.MasterAudio.TriggerPlaylistClip("PlaylistController", MusicList[nowMuiscIndex]);
                return MusicList[nowMuiscIndex];

            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.StopPlaylist("PlaylistController");
                nowMuiscIndex = -1;
                return string.Empty;
            }
        }
    }

    void PlayMusic()
    {

        if (ModeInfo.GetSington().IsInFreeMode())
        {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist("PlaylistController", "Freemode");
        }
        else
        {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist("PlaylistController", "InGame");
        }
    }

    public void StopTime()
    {
        isPasue = true;
    }


    public void ResetTime()
    {
        isPasue = false;
    }

    /// <summary>
    /// While set, Update skips the countdown, the timeout check and the first-person time tracking.
    /// </summary>
    public bool isPasue;

    void Update()
    {
        if (isPasue)
        {
            return;
        }

        if (decreaseTime)
        {
            time -= Time.deltaTime;
        }
        // The isFail flag makes the timeout fire only once; the fail screen follows after one
        // second.
        if (time <= 0 && isFail == false)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1f, ShowFail);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
        }

        // Time spent in first-person view accumulates into the in-game mission.
        if(followCamera.nowFollowData.name == firstCameraViewName)
        {
            this.ingameMission.firstCameraKeepTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Sets isFail as well, for when this is reached through the accident path. It then shows an
    /// ad, freezes time and opens the fail UI.
    /// </summary>
    void ShowFail()
    {
        isFail = true;

        ShowAD();

        TimeManager.scale = 0;
        uiCtrl.OpenFail();
        StorePosition();
    }


    /// <summary>
    /// Half-speed slow motion runs for the 2 seconds before the fail screen.
    /// </summary>
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Accident!");

        DOVirtual.DelayedCall(2f, ShowFail);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
    }

    void MissionComplete(NotificationCenter.Notification note)
    {
        // isWin also makes CarControl ignore any later request to give control back.
        isWin = true;
        TimeManager.scale = 0.5f;

        DarkTonic.MasterAudio.MasterAudio.StopAllPlaylists();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("LevelComplete");

        DOVirtual.DelayedCall(2f, ShowWinUI);
    }

    public void ResetCamera()
    {
        // Restores the saved camera index; PlayerPrefs returns 0 if none was saved.
        followCamera.ChangeCameraByName(cameraList[PlayerPrefs.GetInt("NowCamera")], true);
    }

    public void ChangeGetOnBusCamera()
    {
        // Leaving the first-person view fades, while other views switch directly.
        if (cameraList[nowCameraIndex] == firstCameraViewName)
        {
            followCamera.ChangeCameraByNameWithFade("GetOnBus", 0.5f);
        }
        else
        {
            followCamera.ChangeCameraByName("GetOnBus", true);
        }
    }

    public void CameraNextChange()
    {
        // Camera cycling is ignored while the player has no control.
        if(!userCar.canControl)
        {
            return;
        }
        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);

        if (cameraList[nowCameraIndex] == firstCameraViewName)
        {
            UITween.HideTween("UIBusInfo");
        }
        else
        {
            UITween.ShowTween("UIBusInfo");
        }


        // The previous index wraps, e.g. with four views at index 0 the previous is (0 - 1 + 4) %
        // 4 = 3. A fade is used when entering or leaving the first-person view.
        if (cameraList[(nowCameraIndex - 1 + cameraList.Length) % cameraList.Length] == firstCameraViewName || cameraList[nowCameraIndex] == firstCameraViewName)
        {
            followCamera.ChangeCameraByNameWithFade(cameraList[nowCameraIndex], 0.5f);
        }
        else
        {
            followCamera.ChangeCameraByName(cameraList[nowCameraIndex], true);
        }

    }

    /// <summary>
    /// Resets every camera button to normal, selects the clicked one and switches to the view named
    /// on it.
    /// </summary>
    public void ChangeCameraByName(GameObject buttontarget)
    {
        for (int i = 0; i < uiCtrl.cameraButtons.Length; i++)
        {
            uiCtrl.cameraButtons[i].ChangeToNormal();
        }
        nowCameraName = buttontarget.GetComponent<TwoStateButton>().buttonName;
        buttontarget.GetComponent<TwoStateButton>().ChangeToSelect();
        followCamera.ChangeCameraByName(nowCameraName, true);
    }

    public void ChangeBackCameraFar()
    {
        // Button 3 acts as the back-camera button. Its target name is swapped, and the view is
        // switched only if the other back view is currently showing.
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack2";
        if (followCamera.nowFollowData.name == "CarBack")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraNear()
    {
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack";
        if (followCamera.nowFollowData.name == "CarBack2")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraAngle45()
    {
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
    }

    public void ChangeBackCameraAngle0()
    {
        if (followCamera != null)
        {
            followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
        }
    }

    /// <summary>
    /// Runs 2 seconds after mission completion. Rewards and UI are set up first, then time is
    /// frozen.
    /// </summary>
    void ShowWinUI()
    {
        Debug.Log("show complete");
        ShowWinUIRatemeCallBack();
        TimeManager.scale = 0;
    }

    void ShowWinUIRatemeCallBack()
    {
        ShowAD();
        uiCtrl.OpenWin();

        // Hides all win tweens so they can be revealed in sequence.
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2"); UITween.SetTweenHide("Star3");

        int starCount = 0;
        GameDataEditor.GDELevelDataData data = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
        float delay = 1f;

        // Star rules: one star for any time left, a second above g2st, a third above g3st, and
        // each star adds 0.3 s to the menu delay. For example, time 50 with g2st 40 and g3st 60
        // earns 2 stars and a delay of 1.6 s.
        if (time > 0)
        {
            delay += 0.3f;
            UITween.ShowTween("Star1");
            starCount++;

            data.mission1Completed = true;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st)
        {
            UITween.ShowTween("Star2");
            delay += 0.3f;
            starCount++;

            data.mission2Completed = true;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st)
        {
            UITween.ShowTween("Star3");
            delay += 0.3f;
            starCount++;

            data.mission3Completed = true;
        }

        // Only improvement pays. With a previous best of 1 star, 3 stars now and a level money of
        // 200, getnewstart becomes 2, bonue 400, and nowStars is raised to 3.
        if (starCount > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            getnewstart = starCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            bonue = (starCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = starCount;
        }

        // Winning always unlocks the following level's data entry.
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;

        // The time reward truncates seconds, e.g. time 37.8 with exmoney 10 gives 37 × 10 = 370.
        uiCtrl.SetWinInfo(bonue, (int)time * Main.Sington().GetNowLevelData(this.level).exmoney,
            "x" + getnewstart + ",x" + Main.Sington().GetNowLevelData(this.level).money,
            "x" + (int)time + ",x" + Main.Sington().GetNowLevelData(this.level).exmoney,
            busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople);

        // Credited total: star bonus + time reward + passengers × peopleRewardOnePeople, e.g. 400
        // + 370 + 5 × 100 = 1270.
        Main.Sington().GetUserData().money += bonue + (int)time * Main.Sington().GetNowLevelData(this.level).exmoney + busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople;

        DOVirtual.DelayedCall(delay, () => { ShowWinInfoMenu(); });

        uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople, "x" + busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople);

        // Remembers the time and passenger reward (370 + 500 = 870 in the example) so
        // SuccessGetAdditionRewoard can pay it again.
        bonusReward = (int)time * Main.Sington().GetNowLevelData(this.level).exmoney + busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople;
    }

    [ContextMenu("ShowWinInfoMenu")]
    public void ShowWinInfoMenu()
    {
        Debug.Log("ShowWinInfoMenu");
        UITween.ShowTween("winOver");

        // Half a second after the menu appears, RatemeLevelHandler receives the level number and a
        // callback that reveals the menu buttons.
        DOVirtual.DelayedCall(0.5f, () => { RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), new UnityEngine.Events.UnityAction(ShowWinInfoMenuButton)); });
    }

    public void ShowWinInfoMenuButton()
    {
        UITween.ShowTween("winOverButton");
    }


    /// <summary>
    /// Hides the reward button, credits bonusReward once more through GetVideoRew, and refreshes
    /// the display with the passenger figures doubled.
    /// </summary>
    public void SuccessGetAdditionRewoard(GameObject rewardButton)
    {
        if (rewardButton != null)
        {
            rewardButton.gameObject.SetActive(false);
        }

        GetVideoRew(bonusReward);

        uiCtrl.SetWinInfo(bonue, (int)time * Main.Sington().GetNowLevelData(this.level).exmoney * 1,
    "x" + getnewstart + ",x" + Main.Sington().GetNowLevelData(this.level).money,
    "x" + (int)time + ",x" + Main.Sington().GetNowLevelData(this.level).exmoney * 1,
    busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople * 2);


        uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople, "x" + busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople * 2);

        RewordText.text = (busRoadInfo.totalMissionPeopleCount * this.peopleRewardOnePeople).ToString();
        RewordText.gameObject.SetActive(true);
        UITween.SetTweenShow("RewardTextAnimation");
        UITween.ShowTween("RewardTextAnimation");

        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

    public void GetVideoRew(int count)
    {
        Main.Sington().GetUserData().money += count;
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

    List<DpadInputHelper> controlInputHelper = new List<DpadInputHelper>();
    /// <summary>
    /// The list is filled by a scene search only while it is empty, so later calls reuse the
    /// helpers found the first time.
    /// </summary>
    public void CheckControlInputHelpers(bool flag)
    {
        if (controlInputHelper.Count == 0)
        {
            controlInputHelper.AddRange(FindObjectsOfType<DpadInputHelper>());
        }
        for (int i = 0; i < controlInputHelper.Count; ++i)
        {
            controlInputHelper[i].enabled = flag;
        }
    }

    public UnityEngine.UI.Text RewordText;
    /// <summary>
    /// Pausing needs player control. It shows an interstitial ad, freezes time and disables the
    /// d-pad helpers.
    /// </summary>
    public void ShowPause()
    {
        if(!userCar.canControl)
        {
            return;
        }
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0;
        uiCtrl.OpenPause();

        CheckControlInputHelpers(false);
    }

    /// <summary>
    /// Restores normal speed and re-enables the d-pad helpers.
    /// </summary>
    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
        CheckControlInputHelpers(true);
    }

    public void CompleteInGameMission(int index)
    {
        ingameMission.OpenStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(index), true);
        ingameMission.FreashStars();
    }

    public void FailInGameMission(int index)
    {
        ingameMission.CloseStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.FailInfo(index), true);
        ingameMission.FreashStars();
    }

    public void OnMenu()
    {
        StorePosition();
        // Time scale goes back to 1 before each scene load.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnReset()
    {
        StorePosition();
        TimeManager.scale = 1;
        // Reloads the currently loaded scene.
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    public void OnNextLevel()
    {
        Loading.LoadScene("Garage", "Loading");
    }

    public void ToggleSkipButton(bool flag)
    {
        // Kills tweens with the "ToggleSkipButton" id before changing the button.
        DOTween.Kill("ToggleSkipButton", false);
        if (uiCtrl.skipWalkingAnimationButton != null)
        {
            Debug.Log("ToggleSkipButton " + flag + " --> Time " + Time.time);
            if (!flag)
            {
                uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
            }
            else
            {
                uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
            }
        }
    }

    public void SkipWalk()
    {
        ToggleSkipButton(false);
        if (busRoadInfo != null)
        {
            // Runs the black transition effect with busRoadInfo.SkipWalk as its callback.
            LPHintInfo.HintInfoManage.PlayBlackEffect(busRoadInfo.SkipWalk, false, 0.5f, 0.5f);
        }
    }

    public bool CarControl
    {
        get
        {
            return userCar.canControl;
        }
        set
        {
            // After a failure or a win, requests to enable control are ignored, but control can
            // still be taken away.
            if(isFail || isWin)
            {
                if(value)
                {
                    return;
                }
            }
            userCar.canControl = value;
            if(controlRoot != null)
            {
                controlRoot.SetActive(value);
                // Caches every DpadAxis under the control root, inactive ones included, the first
                // time it is needed.
                if(this.dpadAxis.Count == 0)
                {
                    this.dpadAxis.AddRange(this.controlRoot.GetComponentsInChildren<DpadAxis>(true));
                }
                for(int i = 0; i < this.dpadAxis.Count; ++i)
                {
                    // Releases any finger an axis still holds, so hiding the controls doesn't
                    // leave input stuck.
                    if(this.dpadAxis[i].LastFingerId != -1)
                    {
                        this.dpadAxis[i].TryRelease(this.dpadAxis[i].LastFingerId);
                    }
                }
            }
        }
    }

    List<DpadAxis> dpadAxis = new List<DpadAxis>();

    public GameObject freeModeShow;
    public GameObject proModeShow;

    // 是否是自由模式（沙盒）
    public bool isFreeMode;

    public EasyTrafficSystem trafficSystem;

    public GameObject freeModeUnLockTip;

    public void OnFreeModeCheckPointEnter()
    {
        // Only shows a reward of 50; no money is added here.
        this.uiCtrl.ShowReward(50);
    }

    public EasyPrefabNode levelCreator;
    public GameObject controlRoot;
    public SetCarPositionNode carStartPosition;

    public UnityEngine.UI.Image blackPanel;

    public bool hasPlayAd;
    public void ShowGoAd()
    {
        // The ad plays at most once per instance of this component.
        if (!hasPlayAd)
        {
            Debug.Log("Play ad");
            hasPlayAd = true;
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
    }
}
