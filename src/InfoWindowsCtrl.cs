/*
 * Shows one modal dialog built from a Resources prefab and reports the player's choice to a caller
 * through Unity SendMessage. Each static Add method destroys the dialog held in sington,
 * instantiates a new prefab under the FWindow object, resets its tweens and buttons, and stores
 * the target object and method names. Later, OnYes, OnNo, OnWatchAd and Close send those names to
 * messTarget and destroy the dialog. While the dialog exists, Update swaps the watch button
 * sprite. In single-button mode it also shows either the buy or the watch button, depending on
 * whether the SDK reports a rewarded ad ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : SDKComponent
{
    /// <summary>
    /// Holds the dialog created last; each Add method destroys it before making a new one, so
    /// dialogs replace each other instead of stacking.
    /// </summary>
    public static InfoWindowsCtrl sington;

    public Text info;
    public Text moneyInfo;
    public Transform body;

    public UITween bgImage;

    public GameObject messTarget;
    /// <summary>
    /// An empty string means OnYes or OnNo sends no message.
    /// </summary>
    public string messFunction;
    public string noFunction;
    public GameObject ok;
    public GameObject yes;
    public GameObject no;
    public GameObject closeButton;

    public GameObject buyOBJ;
    public GameObject watchOBJ;
    public bool istip;

    public Text itembuyText;
    public Image buttonimage;
    public Sprite noad, havead, haveoil;
    public string watchadFunction;

    public string backcall;

    public bool isSingleButton;
    /// <summary>
    /// Sends the confirm method only when both the name and the target are set, and destroys the
    /// dialog in either case.
    /// </summary>
    public void OnYes()
    {
        if (messFunction != string.Empty && messTarget != null)
            messTarget.SendMessage(messFunction);
        Destroy(gameObject);
    }
    public void OnNo()
    {
        if (noFunction != string.Empty && messTarget != null)
            messTarget.SendMessage(noFunction);
        Destroy(gameObject);
    }
    public void PlayButton()
    {
        info.GetComponent<UITween>().Show();
    }
    /// <summary>
    /// Only ok is revealed for a tip; otherwise buy, watch, yes and no all play their show tweens.
    /// </summary>
    public void PlayButton2()
    {
        if (istip)
        {
            ok.GetComponent<UITween>().Show();
        }
        else
        {
            buyOBJ.GetComponent<UITween>().Show();
            watchOBJ.GetComponent<UITween>().Show();

            yes.GetComponent<UITween>().Show();
            no.GetComponent<UITween>().Show();
        }
    }
    /// <summary>
    /// Polls ad readiness every frame, so the buttons change as soon as an ad loads or drops. In
    /// single-button mode, the shown button is moved onto ok's anchored position.
    /// </summary>
    void Update()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            if (isSingleButton)
            {
                watchOBJ.SetActive(true);
                buttonimage.sprite = haveoil;
                buyOBJ.SetActive(false);
                watchOBJ.GetComponent<RectTransform>().anchoredPosition = ok.GetComponent<RectTransform>().anchoredPosition;
            }
            else
                buttonimage.sprite = havead;
        }
        else
        {
            if (isSingleButton)
            {
                buttonimage.sprite = noad;
                buyOBJ.SetActive(true);
                watchOBJ.SetActive(false);
                buyOBJ.GetComponent<RectTransform>().anchoredPosition = ok.GetComponent<RectTransform>().anchoredPosition;
            }
            else
                buttonimage.sprite = noad;
        }
    }
    /// <summary>
    /// When no ad is ready, opens a tip dialog targeted at this object, then Close sends backcall
    /// and destroys this one. An empty watchadFunction makes the button do nothing.
    /// </summary>
    public void OnWatchAd()
    {
        if (watchadFunction != string.Empty)
        {
            if (SDKManager.Instance().IsRewardAdReady())
                SDKManager.Instance().WatchRewardAd(this);
            else
            {
                AddInfo(gameObject, "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", "", true);
                Close();
            }
        }
    }

    /// <summary>
    /// Called by the SDK after the rewarded ad; the reward method is sent before Close sends
    /// backcall.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        Debug.Log("看广告成功执行事件：" + watchadFunction);
        messTarget.SendMessage(watchadFunction);
        Close();
    }
    public void Close()
    {
        if (backcall != string.Empty)
            messTarget.SendMessage(backcall);
        Destroy(gameObject);
    }
    /// <summary>
    /// isTip only selects which buttons PlayButton2 reveals. moneyInfo keeps the prefab's text when
    /// iteminfo is empty.
    /// </summary>
    public static void AddInfo(GameObject target, string info, string yesFunction = "", bool isTip = false, string nofunction = "", string iteminfo = "")
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.ok.GetComponent<UITween>().SetShow();
        sington.yes.GetComponent<UITween>().SetShow();
        sington.no.GetComponent<UITween>().SetShow();
        sington.watchOBJ.SetActive(false);
        sington.buyOBJ.SetActive(false);
        sington.bgImage.Show();
        // Parenting to FWindow and resetting scale and anchored position centres the dialog in
        // that window.
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        sington.info.text = info;

        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        sington.istip = isTip;

        sington.closeButton.gameObject.SetActive(false);

        if (iteminfo != string.Empty)
        {
            sington.moneyInfo.text = iteminfo;
        }
    }

    /// <summary>
    /// Hides yes, no and ok, so only buy and the watch button handled by Update remain; backcall
    /// runs on Close.
    /// </summary>
    public static void AddWatchADInfo(GameObject target, string info, string itemtext="", string buyFunction="", string watchadFunction="", string backcall = "")
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.buyOBJ.GetComponent<UITween>().SetShow();
        sington.watchOBJ.GetComponent<UITween>().SetShow();
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        sington.info.text = info;
        sington.itembuyText.text = itemtext;

        sington.messTarget = target;
        sington.messFunction = buyFunction;
        sington.watchadFunction = watchadFunction;
        sington.backcall = backcall;

        sington.yes.SetActive(false);
        sington.no.SetActive(false);
        sington.ok.SetActive(false);
        sington.bgImage.Show();
    }

    /// <summary>
    /// Uses the DialogNoAd prefab with only ok visible and sets no target or method names.
    /// </summary>
    public static void AddNoADInfo()
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)Instantiate(Resources.Load("DialogNoAd"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.buyOBJ.GetComponent<UITween>().SetShow();
        sington.watchOBJ.GetComponent<UITween>().SetShow();
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        sington.yes.SetActive(false);
        sington.no.SetActive(false);
        sington.ok.SetActive(true);
    }
}
