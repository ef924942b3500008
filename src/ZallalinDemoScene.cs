/*
 * Demo scene controller that moves a marker toward the last mouse click and shows an interstitial
 * on entering the game scene. Its buttons load scenes, open rating and more-games pages, change
 * the time scale, send analytics events and clear saved prefs. The static count survives scene
 * loads, is logged on each Start, can be edited through an input field and decides which kind of
 * interstitial ShowAd requests.
 */
using UnityEngine;
using WelbeVel.Rateme;
using WelbeVel.Common;
using WelbeVel.MoreGames;
using UnityEngine.UI;
public class ZallalinDemoScene : MonoBehaviour
{
	public RectTransform dot;
	public float speed = 30f;
	public Vector3 targetPosition;
	/// <summary>
	/// Shared across scene loads; TestAnalytics increments it and LevelIndexChange overwrites it.
	/// </summary>
	public static int count = 0;
	public InputField levelInputField;
	public Text timeScaleText;
	public InputField levelIndexInputField;
	public string coverSceneName = string.Empty;
	public string gameScenName = string.Empty;
	// Use this for initialization
	void Start ()
	{
		Debug.Log (typeof(ZallalinDemoScene).ToString()+" -> Start ");
		if (dot != null) {
			targetPosition = dot.transform.position;
		}
		if (Application.loadedLevelName.Contains (gameScenName)) {
			ShowAd ();
		}

		AnalyticsEvent.LogEvent ("Change Scene", Application.loadedLevelName, " Count:",count);
		if (levelIndexInputField != null) {
			levelIndexInputField.text = count.ToString();
		}
	}

	public void LevelIndexChange()
	{
		if (levelIndexInputField != null) {
			// TryParse sets count to 0 when the text is not a number; "abc" gives 0.
			int.TryParse (levelIndexInputField.text, out count);
		}
	}
	public void ShowAd ()
	{
		// A count of exactly 1 requests the house ad; 0, 2 or any other value requests a Heyzap
		// interstitial.
		ZallalinSDK.InterstitialAdsType showType = count == 1 ? ZallalinSDK.InterstitialAdsType.InterstitialHouseAd : ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds;
		ZallalinSDK.Instance ().ShowInterstitialAds (showType);
	}

	// Update is called once per frame
	void Update ()
	{
		if (dot != null) {
			if (Input.GetMouseButtonDown (0)) {
				targetPosition = Input.mousePosition;	
			}
			
			// MoveTowards advances at most speed units per second and stops exactly on the target:
			// at 30 with a 0.02 s frame the dot moves 0.6 units.
			dot.transform.position = Vector3.MoveTowards (dot.transform.position, targetPosition, speed * Time.deltaTime);
		}
		if (timeScaleText != null) {
			timeScaleText.text = TimeManager.scale.ToString ();
		}

		if (Input.GetKeyUp (KeyCode.Escape)) {
			QuitGame ();
		}
	}

	public void change_priority (int num)
	{
		ZallalinSDK.Instance ().change_priority (num);
	}

	public void LoadCoverScene ()
	{
		Application.LoadLevel (coverSceneName);
	}

	public void LoadGameScene ()
	{
		Application.LoadLevel (gameScenName);
	}

	public void LoadLevel (string sceneName)
	{
		Application.LoadLevel (sceneName);	
	}

	public void Reload ()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}

	public  void TriggerComplete()
	{
		// ShowWinmenuButton is passed as the callback, and it in turn opens the more-games page.
		RatemeLevelHandler.GetInstance ().CompleteLevel(levelInputField.text, ShowWinmenuButton);
	}

	public void ShowWinmenuButton(){
		Debug.Log ("Show Winmenu Buttons");
		ShowMoreGames ();
	}

	public void ShowRateme()
	{
		RatemeHandler.GetInstance ().ShowNow();
	}

	public void ResetShowRateme ()
	{
		RatemeHandler.GetInstance ().Reset ();	
	}

	public void ShowMoreGames ()
	{
		MoreGamesManager.GetInstance ().Show ();
	}

	public void ShowPublishPage ()
	{
		MoreGamesManager.GetInstance ().GoToPublisherPage ();
	}

	public void SetTimeScaleFreeze ()
	{
		TimeManager.scale = 0f;
	}

	public void SetTimeScaleNormal ()
	{
		TimeManager.scale = 1f;
	}

	public void QuitGame ()
	{
		Application.Quit ();
	}



	public void TestAnalytics ()
	{
		TestAnalytics (levelInputField.text);
	}

	public void TestAnalytics (string eventString)
	{
		// Incrementing here also changes which interstitial type ShowAd picks on the next scene
		// start.
		count++;
		GoogleAnalyticsV4.instance.LogEvent (eventString, Application.loadedLevelName, " Count:", count);
	}


	[ContextMenu("DeleteAllPlayerPrefs")]
	public void DeleteAllPlayerPrefs ()
	{
		PlayerPrefs.DeleteAll ();
	}
}
