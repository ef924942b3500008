/*
 * Wraps the Heyzap SDK in one persistent component that starts the SDK, fetches interstitial,
 * incentivized and banner ads, shows them on request and passes each SDK state callback on to
 * optional listeners. Instance() finds or creates the single manager, and Awake starts the SDK and
 * fetches every ad kind at once. Banner requests store the wanted options in the static
 * preShowOptions and the wanted visibility in isBannerWantShowNow, and readiness checks compare
 * against both. A list of lock objects keeps the banner hidden while any of them is alive, and
 * failed fetches are retried from the listeners when autoRefetchWhileFetchFail is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Heyzap;

public class HeyzapAdsManager : MonoBehaviour
{
	/// <summary>
	/// Whether the game last asked for the banner to be shown: ShowBannerAd sets it, HideBannerAd
	/// and DestroyBannerAd clear it, and FetchBannerAd and UnLockBanner read it.
	/// </summary>
	static bool isBannerWantShowNow = false;

	public string publisher_id;
	public HZInterstitialAd.AdDisplayListener interstitialEvent;
	public HZIncentivizedAd.AdDisplayListener incentivizedEvent;
	public HZBannerAd.AdDisplayListener bannerAdEvent;
	public Action rewardVideoCompleteCallBack;
	public bool autoRefetchWhileFetchFail = true;
	public bool showDebugLog = true;

	/// <summary>
	/// Options of the last banner request, shared by all instances; ShowBannerAd overwrites its
	/// fields in place, and IsBannerAdsReady reports ready only for options equal to these.
	/// </summary>
	public static HZBannerShowOptions preShowOptions = new HZBannerShowOptions ();

	/// <summary>
	/// While this list is non-empty the banner stays hidden. Destroyed objects are pruned before
	/// each check, so they stop counting as locks, but the banner only comes back on the next show
	/// request.
	/// </summary>
	[SerializeField]
	List<GameObject> lockBannerItems = new List<GameObject> ();

	bool CheckIsLockBanner ()
	{
		ClearNullLockBannerItems ();
		return lockBannerItems.Count > 0;
	}

	void ClearNullLockBannerItems ()
	{
		// Unity's overloaded == reports destroyed objects as null. Stepping i back after RemoveAt
		// keeps the element that slid into slot i from being skipped.
		for (int i = 0; i < lockBannerItems.Count; i++) {
			if (lockBannerItems [i] == null) {
				lockBannerItems.RemoveAt (i);
				i--;
			}
		}
	}

	#region singleton 
	static HeyzapAdsManager _instance = null;
	static bool firstInit = true;

	public static HeyzapAdsManager Instance ()
	{
		// A manager already placed in a scene is found first, and finding one clears firstInit so
		// the prefab fallback is not used.
		if (_instance == null) {
			_instance = FindObjectOfType<HeyzapAdsManager> ();
			if (_instance != null) {
				firstInit = false;	
			}
			RenameInstance ();
		}

		// Only the first call that finds no manager instantiates the Resources prefab named after
		// this type. Later calls return null instead of creating another.
		if (_instance == null && firstInit) {
			firstInit = false;
			GameObject prefab = Resources.Load (GetTargetName ()) as GameObject;
			_instance = Instantiate (prefab).GetComponent<HeyzapAdsManager> ();
			RenameInstance ();
		}
		return _instance;
	}

	static void RenameInstance ()
	{
		if (_instance != null) {
			_instance.gameObject.name = GetTargetName ();
		}
	}

	static string GetTargetName ()
	{
		return typeof(HeyzapAdsManager).ToString ();
	}

	#endregion

	void Awake ()
	{
		InitHeyzap ();
		FetchAds ();
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	void InitHeyzap ()
	{
		// The first manager to wake claims the singleton and persists across scene loads. Any
		// later copy destroys itself, so the SDK is started and the listeners are registered once.
		if (_instance == null || _instance == this) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
			HeyzapAds.Start (publisher_id, HeyzapAds.FLAG_NO_OPTIONS);
			HZInterstitialAd.SetDisplayListener (InterstitialAdResultListener);
			HZIncentivizedAd.SetDisplayListener (RewardAdResultListener);
			HZBannerAd.SetDisplayListener (BannerAdResultListener);
			if (showDebugLog) {						
				HeyzapAds.ShowDebugLogs ();
				HeyzapAds.ShowThirdPartyDebugLogs ();	
			}
		} else {
			Destroy (gameObject);
		}
	}

	public void FetchAds ()
	{
		Append ("Fetch Ads : " + Time.time, true);
		HZInterstitialAd.Fetch ();
		HZIncentivizedAd.Fetch ();
		FetchBannerAd ();
	}

	public void FetchBannerAd ()
	{
		// Showing and then hiding when the banner is not wanted makes the SDK load it without
		// keeping it on screen. Show sets isBannerWantShowNow and Hide clears it, so the flag ends
		// as it started: false stays false, true stays true.
		LoadBanner (preShowOptions, isBannerWantShowNow == false);
	}

	public void ShowMediationTestSuite ()
	{
		Append ("ShowMediationTestSuite : " + Time.time, true);
		HeyzapAds.ShowMediationTestSuite ();
	}

	static bool CompareShowOptions (HZBannerShowOptions option1, HZBannerShowOptions option2)
	{
		return option1.Position.Equals (option2.Position) 
			&& option1.SelectedAdMobSize == option2.SelectedAdMobSize
			&& option1.SelectedFacebookSize == option2.SelectedFacebookSize
			&& option1.SelectedInmobiSize == option2.SelectedInmobiSize;
	}

	static void CopyShowOptions(ref HZBannerShowOptions oldOption,HZBannerShowOptions value)
	{
		oldOption.Position = value.Position;
		oldOption.SelectedAdMobSize = value.SelectedAdMobSize;
		oldOption.SelectedFacebookSize = value.SelectedFacebookSize;
		oldOption.SelectedInmobiSize = value.SelectedInmobiSize;
	}

	public void LoadBanner (HZBannerShowOptions options,bool hide=false)
	{
		ShowBannerAd (options);
		if (hide) {
			HideBannerAd ();	
		}
	}

	public void ShowBannerAd ()
	{
		ShowBannerAd (preShowOptions);
	}

	public void ShowBannerAd (HZBannerShowOptions options)
	{
		isBannerWantShowNow = true;
		if (options == null) {
			options = new HZBannerShowOptions ();		
		}
		Append ("Show Banner Ad:" + GetOptionsInfo (options), true);
		// When called with preShowOptions itself the comparison is equal and nothing is copied.
		// For other options the four fields are copied, so later readiness checks match this
		// request.
		if (!CompareShowOptions (preShowOptions, options)) {
			CopyShowOptions (ref preShowOptions, options);
		}			
		HZBannerAd.ShowWithOptions (options);
		// A live lock hides the banner right after showing it. isBannerWantShowNow stays true so
		// UnLockBanner can show it again.
		if (CheckIsLockBanner ()) {
			HZBannerAd.Hide ();
		}
	}

	static bool bannerLoaded = false;



	public static string GetOptionsInfo (HZBannerShowOptions options)
	{
		return string.Format ("{0},{1},{2},{3}", options.Position, options.SelectedAdMobSize, options.SelectedFacebookSize, options.SelectedInmobiSize);

	}

	public void HideBannerAd ()
	{
		isBannerWantShowNow = false;
		Append ("HideBannerAd:", true);
		HZBannerAd.Hide ();
	}

	public void DestroyBannerAd ()
	{
		isBannerWantShowNow = false;
		bannerLoaded = false;
		HZBannerAd.Destroy ();
	}

	void BannerAdResultListener (string adState, string adTag)
	{
		Append ("BANNER: " + adState + " Tag :" + adTag + "--> Time" + Time.time, false);
		// A failed banner fetch is retried through FetchBannerAd, which hides the banner again if
		// it is not wanted.
		if (autoRefetchWhileFetchFail && adState.Equals ("fetch_failed")) {
			FetchBannerAd ();
		}

		if (adState.Equals ("loaded")) {
			if (CheckIsLockBanner ()) {
				HZBannerAd.Hide ();
			}
			bannerLoaded = true;
		}

		if (bannerAdEvent != null) {
			bannerAdEvent (adState, adTag);
		}
	}



	public static void LockBanner (GameObject item)
	{
		// Lock calls made before any manager exists are ignored rather than creating one.
		if (_instance == null) {
			return;		
		}

		if (!Instance ().lockBannerItems.Contains (item)) {
			HZBannerAd.Hide ();
			Instance ().lockBannerItems.Add (item);
		}
	}

	public static void UnLockBanner (GameObject item)
	{
		if (_instance == null) {
			return;		
		}
		
		if (Instance ().lockBannerItems.Contains (item)) {
			Instance ().lockBannerItems.Remove (item);
			// The banner returns only when the last lock is released and the game still wants it
			// shown; releasing one of two locks leaves it hidden.
			if (isBannerWantShowNow && Instance ().lockBannerItems.Count == 0) {
				Instance ().ShowBannerAd ();
			}
		}
	}

	public void ShowRewardAd (Action rewardCallback)
	{
		// The callback is stored even when no video is ready, and a new fetch is requested either
		// way.
		rewardVideoCompleteCallBack = rewardCallback;
		Append ("ShowRewardVideo : " + IsRewardAdReady () + " " + UnityEngine.Time.time, true);
		if (IsRewardAdReady ()) {
			HZIncentivizedAd.Show ();	
		}
		HZIncentivizedAd.Fetch ();
	}

	public void CompleteRewardVideo ()
	{
		Append ("ShowRewardVideo : Complete  " + UnityEngine.Time.time, true);
		if (rewardVideoCompleteCallBack != null) {
			// The callback is cleared before it runs, so it fires once per completed video. A
			// callback that starts another reward ad can store its own callback without that
			// callback being wiped.
			Action preCallBack = rewardVideoCompleteCallBack;
			rewardVideoCompleteCallBack = null;
			preCallBack ();
		}
	}

	public void ShowInterstitialAds ()
	{
		Append ("ShowAds : " + UnityEngine.Time.time, true);
		HZInterstitialAd.Show ();
		// Refetches every ad kind, banner included.
		FetchAds ();
	}

	void InterstitialAdResultListener (string adState, string adTag)
	{
		Append ("INTERSTITIAL: " + adState + " Tag :" + adTag + "--> Time" + Time.time, false);
		if (autoRefetchWhileFetchFail) {
			// An available event while IsAvailable reports false is treated like a failed fetch
			// and also triggers a refetch.
			if (adState.Equals ("fetch_failed") || (adState.Equals ("available") && !HZInterstitialAd.IsAvailable ())) {
				Append ("INTERSTITIAL: fetch fail, auto Refetch", true);
				HZInterstitialAd.Fetch ();
			}
		}
		if (interstitialEvent != null) {
			interstitialEvent (adState, adTag);		
		}
	}

	void RewardAdResultListener (string adState, string adTag)
	{
		Append ("INCENTIVIZED: " + adState + " Tag :" + adTag + "--> Time" + Time.time, false);
		if (autoRefetchWhileFetchFail) {
			if (adState.Equals ("fetch_failed") || (adState.Equals ("available") && !HZIncentivizedAd.IsAvailable ())) {
				Append ("INCENTIVIZED: fetch fail, auto Refetch", true);
				HZIncentivizedAd.Fetch ();
			}
		}
		// The reward callback runs only on the complete result, while both complete and incomplete
		// results fetch the next video.
		if (adState.Equals ("incentivized_result_complete")) {
			// The user has watched the entire video and should be given a reward.
			CompleteRewardVideo ();
			// prepare next reward video
			HZIncentivizedAd.Fetch ();
		} else if (adState.Equals ("incentivized_result_incomplete")) {
			// The user did not watch the entire video and should not be given a reward.
			HZIncentivizedAd.Fetch ();
		}
		if (incentivizedEvent != null) {			
			incentivizedEvent (adState, adTag);
		}
	}

	public static bool IsBannerAdShowing ()
	{
		// Reports the wanted state, not what is on screen: it stays true while locks hide the
		// banner.
		return IsBannerAdsReady () && isBannerWantShowNow;
	}

	public static bool IsBannerAdsReady ()
	{
		return IsBannerAdsReady (preShowOptions);
	}

	public static bool IsBannerAdsReady (HZBannerShowOptions targetShowOptions)
	{
		// Calling Instance() makes sure a manager, and with it the started SDK, exists before the
		// state is read.
		Instance ();
		return CompareShowOptions (preShowOptions, targetShowOptions) && bannerLoaded;
	}

	public static bool IsInterstitialAdReady ()
	{
		Instance ();
		return HZInterstitialAd.IsAvailable ();
	}

	public static bool IsRewardAdReady ()
	{
		Instance ();
		return HZIncentivizedAd.IsAvailable ();
	}

	public void Append (string str, bool clickFlag = true)
	{
		if (showDebugLog) {						
			Debug.Log (typeof(HeyzapAdsManager).ToString () + "." + str);	
		}
	}
}
