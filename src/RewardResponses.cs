/*
 * Credits coins to the user's money and animates reward numbers. CoinReward adds a given amount,
 * delayed by GetRewardAnim's animTime when the animation objects exist. CoinRewardWithAnim credits
 * TargetText's value at once, then after that delay counts texts up via DoAnim and doubles the
 * multiplier label; each finished count hides this object in game, else the watch-ad button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Responese for rewards
/// </summary>
public class RewardResponses : MonoBehaviour
{

	public GameObject cashAnim;
	public Text cashAnimText;

	public Text TargetText;
	public Text TargetTotalText;
	public Text TargetMultiText;

	public bool isInGame;

	void Start()
	{
		if (cashAnim != null)
		{
			cashAnim.SetActive(false);
		}
	}

	/// <summary>
	/// 金币奖励
	/// </summary>
	public void CoinReward(int coin)
	{
		if(cashAnimText != null && cashAnim != null)
		{
			cashAnimText.text = "+" + coin.ToString();
			cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
			// Money and the sound are applied only after animTime seconds, not when the call is
			// made.
			DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, () => {
				DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
				Main.Sington().GetUserData().money+= coin;
			});
		}
		else
		{
			Main.Sington().GetUserData().money+= coin;
			DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
		}
	}
	public void CoinRewardWithAnim(float pesent=1)
	{
		// TargetText must hold a plain integer, or int.Parse throws before any money is added.
		int reward = int.Parse(TargetText.text);
		Main.Sington().GetUserData().money += reward;
		if (cashAnimText != null)
		{
			cashAnimText.text = "+" + TargetText.text;
		}
		if (cashAnim != null)
		{
			cashAnim.GetComponent<GetRewardAnim>().PlayAnim();

			DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, () => {
				DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");

				if (TargetText != null)
				{
					Debug.Log(">>>>>>>>>>>>>>>>>reward:::" + reward);
					Debug.Log(">>>>>>>>>>>>>>>>>(int)(reward + reward * pesent):::" + (int)(reward + reward * pesent));
					DarkTonic.MasterAudio.MasterAudio.PlaySound("GetReward");

					// Counts from reward up to reward plus reward times pesent: reward 100 with
					// pesent 1 goes from 100 to 200.
					StartCoroutine(DoAnim(TargetText, reward, (int)(reward + reward * pesent), 1f, () => 
						{
							if(isInGame)
							{
								transform.gameObject.SetActive(false);
							}
							else
							{
								transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
							}
						}));
				}
				if (TargetTotalText != null)
				{
					int total = int.Parse(TargetTotalText.text);
					StartCoroutine(DoAnim(TargetTotalText, total, (int)(total+reward* pesent), 1f, ()=> 
						{
							if(isInGame)
							{
								transform.gameObject.SetActive(false);
							}
							else
							{
								transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
							}
						}));
				}
				if (TargetMultiText != null)
				{
					// Drops the first character, so "x2" parses to 2 and becomes "x4".
					int multiValue = int.Parse(TargetMultiText.text.Remove(0, 1));
					
					TargetMultiText.text = "x" + (2 * multiValue).ToString();
				}
			});
		}
	}
	public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2f, System.Action callback = null)
	{
		float timer = 0;
		while (timer <= time)
		{
			// With TimeManager.scale at 0 the unscaled delta is used, so the count still advances.
			if(TimeManager.scale == 0)
			{
				timer += Time.unscaledDeltaTime;
			}
			
			else
			{
				timer += Time.deltaTime;
			}
			
			numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
			yield return null;
		}
		// The last loop pass can overshoot, so the exact target is set.
		numberText.text = to.ToString();
		if(callback != null)
			callback();
	}
}
