/// <summary>
/// Callback target of SDKManager: a rewarded video watched (OnRewardAdCompleted) or a purchase paid (BuySucceeded).
/// </summary>
public class SDKComponent : ZallalinComponent
{
    public virtual void BuySucceeded()
    {
    }
}
