/*
 * Drives one map card on the scene-select screen. LoadData pulls the card's record by key from
 * game data and shows its icon, prices and lock state. The card listens for the FreashSceneChoose,
 * FreshSceneData and shake notifications. A click makes this map the current scene, enters the
 * game when the card is unlocked and already outlined, and posts FreashSceneChoose so every card
 * redraws its highlight. The coin, ad and real-money paths all end by unlocking the record,
 * selecting it and reloading the card.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class SceneButton : SDKComponent
{
  public Text sceneName;
  public Text needCoin;
  public Text needMoney;
  public Image view;
  public Image lockImage;
  public Image outLine;
  public GameObject buyButton;
  public GameObject buyButton2;
  public GameObject watchButton;
  public GDESceneDataData data;
  public bool WatchAD;
  public bool select;
  public bool isComingSoon;
  public UnlockAnimate taptoenter;

  public GameObject selectOutline;

  public string preData;

  void Awake()
  {
    NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
    NotificationCenter.DefaultCenter.AddObserver(this, "FreshSceneData");
    NotificationCenter.DefaultCenter.AddObserver(this, "shake");
  }

  public void shake()
  {
    GetComponent<UnlockAnimate>().shake();
  }

  public void LoadData(string key)
  {
    Main.Sington().GetGameDate().TryGetCustom(key, out data);

    view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);

    needCoin.text = "" + data.money;
    if (data.watchad == 1)
    {
      WatchAD = true;
    }
    needMoney.text = "" + data.usd;
    sceneName.text = data.sceneShowName.ToUpper();
    // Unlocked cards show a full-bright icon with no buttons. Locked ones are dimmed to half
    // brightness and show buyButton2, plus watchButton when the record allows ads; buyButton stays
    // hidden in both cases.
    if (data.isunlcok)
    {
      view.color = Color.white;
      lockImage.gameObject.SetActive(false);
      buyButton.SetActive(false);
      watchButton.SetActive(false);
      buyButton2.SetActive(false);

    }
    else
    {
      view.color = Color.white * 0.5f;
      lockImage.gameObject.SetActive(true);
      buyButton.SetActive(false);
      if (WatchAD)
      {
        watchButton.SetActive(true);
        buyButton2.SetActive(true);
      }
      else
      {
        buyButton2.SetActive(true);
        watchButton.SetActive(false);
      }
    }
    buyButton.transform.parent = transform.parent;
  }

  void FreshSceneData()
  {
    LoadData(data.Key);
    FreashSceneChoose();
  }

  void FreashSceneChoose()
  {
    // Both highlights are cleared first, so a card that is not the current scene ends up
    // unhighlighted.
    taptoenter.gameObject.SetActive(false);
    selectOutline.SetActive(false);
    if (data == null)
    {
      return;
    }
    // The current card also posts FreashInfo, which lets SceneSelect record it as the selected
    // button and show its info text.
    if (Main.Sington().GetUserData().nowScene == data.Key)
    {
      outLine.gameObject.SetActive(true);
      NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
      if (data.isunlcok)
      {
        taptoenter.gameObject.SetActive(true);
        selectOutline.SetActive(true);
      }
    }
    else
    {
      outLine.gameObject.SetActive(false);
    }
  }

  public void OnClick()
  {
    Main.Sington().GetUserData().nowScene = data.Key;
    // outLine is active only on the card that was already current before this click. So the first
    // click selects the card, and a second click on an unlocked card enters the game.
    if (data.isunlcok && outLine.isActiveAndEnabled)
    {
      // When CheckDestroyScene returns true, the load is put off by 0.1 seconds through DOVirtual.
      if (MultiSceneManage.GetSingle().CheckDestroyScene(Main.Sington().GetUserData().nowScene))
      {
        DOVirtual.DelayedCall(0.1f, () =>
         {
           MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
           Loading.LoadScene("ingame", "Loading");
         });
      }
      else
      {
        MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
        Loading.LoadScene("ingame", "Loading");
      }


    }
    // The broadcast redraws every card, then this card shows its own highlight and shake again. A
    // locked coming-soon card shows its banner instead.
    NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    if (data.isunlcok)
    {
      taptoenter.gameObject.SetActive(true);
      selectOutline.SetActive(true);
      taptoenter.shake1();
    }
    else
    {
      taptoenter.gameObject.SetActive(false);
      selectOutline.SetActive(false);
      if (isComingSoon)
      {
        ShowComingSoon();
      }
    }
  }

  public void OnBuy()
  {
    BuyYes();
    AnalyticsEvent.LogUnlockItemClickEvent("Map", "ByCoins");
  }

  public void WhyNoAd()
  {
    InfoWindowsCtrl.AddInfo(gameObject, "No Ad Available\n PLEASE CHECK YOUR INTERNET CONNECTION", "", true, "", "");
  }

  public void OnBuyByRealMoney()
  {
    Debug.Log(data.paykey);
    SDKManager.Instance().BillItem(this, data.paykey);
    AnalyticsEvent.LogUnlockItemClickEvent("Map", "ByDollar");
  }

  /// <summary>
  /// watchADComplete, OnRewardAdCompleted and BuySucceeded share the same unlock steps; only
  /// BuySucceeded logs analytics.
  /// </summary>
  public void watchADComplete()
  {
    data.isunlcok = true;
    Main.Sington().GetUserData().nowScene = data.Key;
    LoadData(data.Key);
    MasterAudio.PlaySound("Buy");
    NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
  }

  public override void OnRewardAdCompleted()
  {
    data.isunlcok = true;
    Main.Sington().GetUserData().nowScene = data.Key;
    LoadData(data.Key);
    MasterAudio.PlaySound("Buy");
    NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
  }

  //override base
  public override void BuySucceeded()
  {
    data.isunlcok = true;
    Main.Sington().GetUserData().nowScene = data.Key;
    LoadData(data.Key);
    MasterAudio.PlaySound("Buy");
    NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    AnalyticsEvent.LogUnlockItemSuccessEvent("Map", "ByDollar");
  }

  void BuyYes()
  {
    // Coins are spent only when the balance covers the price. Otherwise a prompt is shown with
    // GoShop passed as its action name.
    if (Main.Sington().GetUserData().money >= data.money)
    {
      Main.Sington().GetUserData().money -= data.money;
      data.isunlcok = true;
      Main.Sington().GetUserData().nowScene = data.Key;
      LoadData(data.Key);
      MasterAudio.PlaySound("Buy");
      NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
      AnalyticsEvent.LogUnlockItemSuccessEvent("Map", "ByCoins");
    }
    else
    {
      InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you wanna buy some?", "GoShop");
    }
  }

  void GoShop()
  {
    WidgetManager.Instance.Push(WidgetName.ShopPanle, true, true);
  }

  void ShowComingSoon()
  {
    UITween.ShowTween("ShowComing");
  }
}
