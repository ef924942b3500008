// Callback target of SDKManager: a rewarded video watched (OnRewardAdCompleted) or a purchase paid (BuySucceeded).
public class SDKComponent : ZallalinComponent
{
    public virtual void BuySucceeded()
    {
    }
}
