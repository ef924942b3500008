using UnityEngine;

/// <summary>
/// The game's name for the ad facade (ZallalinSDK), adding in-app purchases through the store.
/// </summary>
public class SDKManager : ZallalinSDK
{
    public new enum InterstitialAdsType { InterstitialHouseAd = 0 }

    public static new SDKManager Instance()
    {
        return (SDKManager)ZallalinSDK.Instance();
    }

    public void BillItem(SDKComponent buyer, string key)
    {
        Debug.Log("SDKManager: buy " + key);
        Billing.Store.Buy(key, paid =>
        {
            if (paid && buyer != null)
            {
                buyer.BuySucceeded();
            }
        });
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        base.ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
    }
}
