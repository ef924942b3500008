/*
 * Base for one day's reward item: inspector-filled UnityEvents hold the normal and watch-ad
 * rewards, fired by InvokeRewardEvent. The reward getters here only run an optional callback, and
 * the Int and Set methods are empty.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 一天的奖励物品基类
/// </summary>
public class OneDayItem : MonoBehaviour {

	[Header("一般奖励内容")]
	public UnityEvent todayReward;
	[Header("看广告额外奖励内容")]
	public UnityEvent watchADsReward;


	public virtual void Int()
	{
		
	}

	/// <summary>
	/// 拿取今日常规奖励
	/// </summary>
	public virtual void GetNomalReward(System.Action callBack = null)
	{
		if(callBack!=null)
		{
			callBack();
			callBack = null;
		}
	}

	/// <summary>
	/// 额外拿取今日广告奖励
	/// </summary>
	public virtual void GetADsReward(System.Action callBack = null)
	{
		if(callBack!=null)
		{
			callBack();
			callBack = null;
		}
	}

	public virtual void SetGetNomalReward(bool isNomal = true)
	{
	}

	public virtual void SetWatchAds()
	{

	}
	public virtual void SetToHasGet()
	{

	}
	public virtual void SetTodayChoosed()
	{
	}

	/// <summary>
	/// Defaults fire only todayReward; passing true for both fires todayReward before
	/// watchADsReward.
	/// </summary>
	public virtual void InvokeRewardEvent(bool nomalReward = true,bool watchAdsReward = false)
	{
		if(nomalReward)
		{
			if(todayReward!=null)
				todayReward.Invoke();
		}
		if(watchAdsReward)
		{
			if(watchADsReward!=null)
				watchADsReward.Invoke();
		}
	}
}
