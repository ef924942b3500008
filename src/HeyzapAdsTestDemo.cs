/*
 * Drives a test scene for the Heyzap manager. Buttons call the manager or ZallalinSDK to fetch,
 * show, hide and destroy ads, and each ad state callback the manager passes on is written to an
 * on-screen console. Start attaches the three listeners and copies the manager's and the SDK's
 * settings into the toggles, and OnDisable detaches the listeners. Update keeps the reward button
 * active only while a reward video is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeyzapAdsTestDemo : ZallalinComponent
{
	public ScrollableText console;
	public GameObject rewardButton;
	public HeyzapAdsManager manager;
	public Toggle autoRefetch;
	public Toggle showHouseadWhileNoAds;
	public Color color1 = Color.white;
	public Color color2 = Color.cyan;
	// Use this for initialization
	void Start ()
	{
		if (manager == null) {
			// Falls back to the singleton when no manager is set in the Inspector; Instance() may
			// create it from the prefab.
			manager = HeyzapAdsManager.Instance ();				
		}
		// These subscriptions are removed in OnDisable so the persistent manager stops calling
		// into this component once it is disabled.
		manager.interstitialEvent += InterstitialAdsResultListener;
		manager.incentivizedEvent += RewardAdsResultListener;
		manager.bannerAdEvent += BannerAdsResultListener;
		if (autoRefetch != null) {						
			autoRefetch.isOn = manager.autoRefetchWhileFetchFail;
		}

		if (showHouseadWhileNoAds != null) {						
			showHouseadWhileNoAds.isOn = ZallalinSDK.Instance().showHouseAdWhileNoInterstitialAds;
		}
	}

	public void OnDisable ()
	{
		if (manager != null) {
			manager.interstitialEvent -= InterstitialAdsResultListener;
			manager.incentivizedEvent -= RewardAdsResultListener;
			manager.bannerAdEvent -= BannerAdsResultListener;
		}
	}

	public void ToggleAutoFetch (bool flag)
	{
		manager.autoRefetchWhileFetchFail = flag;
	}

	public void ToggleShowHouseAdsWhileNoInterstitialAd (bool flag)
	{
		ZallalinSDK.Instance().showHouseAdWhileNoInterstitialAds = flag;
	}

	// Update is called once per frame
	void Update ()
	{
		if (rewardButton != null) {
			rewardButton.SetActive (HeyzapAdsManager.IsRewardAdReady ());	
		}
	}

	public void ShowMediationTestSuite ()
	{
		Append ("ShowMediationTestSuite : " + Time.time, true);
		manager.ShowMediationTestSuite ();
	}

	public void ShowBannerAd ()
	{
		Append ("ShowBannerAd : " + Time.time, true);
		// Null options leave the choice of banner settings to ZallalinSDK.
		ZallalinSDK.Instance ().LoadBannerAd (null, false);
	}

	public void HideBannerAd ()
	{
		Append ("HideBannerAd : " + Time.time, true);
		ZallalinSDK.Instance ().HideBannerAd ();
	}

	public void DestoryBanner ()
	{
		Append ("DestroyBannerAd : " + Time.time, true);
		ZallalinSDK.Instance ().DestroyBannerAd();
	}

	public void FetchAds ()
	{
		Append ("Fetch Ads : " + Time.time, true);
		manager.FetchAds ();
	}

	public void ShowRewardVideo ()
	{
		Append ("ShowRewardVideo : " + ZallalinSDK.Instance().IsRewardAdReady () + " " + Time.time, true);
		ZallalinSDK.Instance ().WatchRewardAd (this);
	}

	/// <summary>
	/// Only logs the completion; this demo grants no reward.
	/// </summary>
	public override void OnRewardAdCompleted ()
	{
		Append ("ShowRewardVideo Finish  " + Time.time, true);
	}

	public void ShowAds ()
	{
		Append ("ShowAds : " + Time.time, true);
		ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
	}

	public void InterstitialAdsResultListener (string adState, string adTag)
	{
		Append ("INTERSTITIAL: " + adState + " Tag : " + adTag + "--> Time" + Time.time, false);
	}

	public void RewardAdsResultListener (string adState, string adTag)
	{
		Append ("INCENTIVIZED: " + adState + " Tag : " + adTag + "--> Time" + Time.time, false);
	}

	public void BannerAdsResultListener (string adState, string adTag)
	{
		Append ("BANNER: " + adState + " Tag :" + adTag + "--> Time" + Time.time, false);
	}

	public void Append (string str, bool clickFlag = true)
	{
		// Messages are numbered by the console's current message count: the first gets 0, the next
		// 1. clickFlag true uses color1 for button actions, and false uses color2 for ad
		// callbacks.
		int id = console.messages.Count;
		Color useColor = clickFlag ? color1 : color2;
		str = id + "--> " + str;
		Debug.Log (str);
		console.Append (str, useColor);
	}

	public void Reload ()
	{
		// Reloads the current scene. The manager persists through DontDestroyOnLoad, while this
		// demo object is rebuilt and subscribes again in Start.
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void LoadLevel (string name)
	{
		Application.LoadLevel (name);	
	}

	public void Quit ()
	{
		Application.Quit ();
	}
}
