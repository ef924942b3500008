/*
 * Cycles a tips image through its sprites. Start picks a random index, and each Change advances it
 * (wrapping to zero), swaps the sprite, fades it in from transparent and reschedules itself after
 * changetime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeTips : MonoBehaviour {
    public string[] strs;
    public int nowIndex;
    public Image tipsImage;
    public Sprite[] tipsSprite;
    public float changetime = 2f;
	// Use this for initialization
	void Start () {
        nowIndex = Random.Range(0, strs.Length);
        Change();
    }
    void Change()
    {
        nowIndex++;
        if (nowIndex >= tipsSprite.Length)
        {
            nowIndex = 0;
        }
        tipsImage.sprite = tipsSprite[nowIndex];
        Invoke("Change",changetime);
        tipsImage.color = new Color(tipsImage.color.r, tipsImage.color.g, tipsImage.color.b, 0);
        tipsImage.DOFade(1, 0.5f);
    }
}
