/*
 * Closes the map selection panel by deactivating this object and switching off the game UI's blur
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapSelectUIControl : MonoBehaviour
{
    public Image loadingImage;
    public GameObject bgObj;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	/// <summary>
    /// 关闭地图选择面板
    /// </summary>
    public void closePanel()
    {
        this.gameObject.SetActive(false);
        CarParkGameRule.single.uiCtrl.blurEffect.enabled = false;

    }


}
