using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The title: money display (where flying coins land), daily-bonus opener, reward animation, play button.
    public static void Cover()
    {
        Transform canvas = Add<Canvas>("Canvas").transform;
        MoneyDisplay(canvas).gameObject.AddComponent<FinalPosition>().transform.position = new Vector3(-300f, 500f, 0f);
        Add<DailyBonusExample>("DailyBonus", canvas);
        Add<Button>("Play", canvas).onClick.AddListener(() => Loading.LoadScene("Garage", "Loading"));
        RewardResponses rewards = Add<RewardResponses>("Rewards", canvas);
        rewards.cashAnim = Add<GetRewardAnim>("CashAnim", rewards.transform).gameObject;
        rewards.cashAnimText = Label("CashText", rewards.cashAnim.transform);
        FlyingMoney fly = Add<FlyingMoney>("FlyCoins", canvas);
        fly.targetText = Label("Coins", fly.transform, "+100").transform;
    }
}
