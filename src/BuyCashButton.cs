/*
 * Runs an in-app purchase button: ClickBuy passes this component and its key to SDKManager, and
 * the BuySucceeded override adds AddCoin to the user's money.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;
    public Text addText;
    public float price;
    public Text priceText;

    public Image icon;
    public Image hotImage;

	void Start () 
    {
	}

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
    }

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        addText.text = AddCoin.ToString();
        // Formats with two decimals, so a price of 0.99 shows as "$0.99".
        priceText.text = "$" + price.ToString("f2");
    }
}
