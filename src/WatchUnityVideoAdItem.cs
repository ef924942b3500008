/*
 * Test button that requests a reward video through ZallalinSDK and passes itself as the receiver.
 * Its OnRewardAdCompleted override logs the completion, both events are appended to an optional
 * text field, and Update shows whether a reward ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchUnityVideoAdItem : ZallalinComponent
{
	public Text testInfoText;
	public Text rewardVideoReadyInfo;

	// Update is called once per frame
	void Update ()
	{
		if(rewardVideoReadyInfo) {
			rewardVideoReadyInfo.text = "IsRewardAdReady : "+ZallalinSDK.Instance().IsRewardAdReady();
		}
	}

	public void OnClickWatchVideo ()
	{
		string info = gameObject.name + "-> OnClickWatchVideo";
		if (testInfoText != null) {
			testInfoText.text += "\n" + info;
		}
		ZallalinSDK.Instance ().WatchRewardAd (this);
	}

	public override void OnRewardAdCompleted ()
	{
		string info = gameObject.name + "-> OnRewardAdCompleted";
		if (testInfoText != null) {
			testInfoText.text += "\n" + info;			
		}
		Debug.Log (info);
	}
}
