/*
 * Test panel that fills dropdowns with the names of the Heyzap banner size enums and a banner
 * position enum, then reloads the banner through admobBannerLoader whenever a dropdown changes.
 * InitFoldItems builds the name lists and gives each dropdown the loader's current value. Each
 * Change handler parses the chosen name back into its enum, writes it into the loader's settings
 * and reloads the banner. Other buttons show Heyzap or house interstitials through ZallalinSDK and
 * close or show the banner.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Heyzap;

public class ZallalinBannarTest : MonoBehaviour
{
	public ZallalinAdMobBanner admobBannerLoader;
	public DropDownItem[] admobSizeTypeItemList;
	public DropDownItem[] facebookSizeTypeItemList;
	public DropDownItem[] inmobiSizeTypeItemList;
	public DropDownItem[] layoutTypeItemList;

	public List<string> admobSizeTypes = new List<string>();
	public List<string> facebookSizeTypes = new List<string>();
	public List<string> inmobiSizeTypes = new List<string>();
	public List<string> layoutTypes = new List<string> ();

	// Use this for initialization
	void Start ()
	{
		InitFoldItems ();
	}

	/// <summary>
	/// Can also be run from the Inspector's context menu, so the lists can be rebuilt from there.
	/// </summary>
	[ContextMenu("InitFoldItems")]
	void InitFoldItems ()
	{
		admobSizeTypes = GetEnumStringList (typeof(HZBannerShowOptions.AdMobSize));
		facebookSizeTypes = GetEnumStringList (typeof(HZBannerShowOptions.FacebookSize));
		inmobiSizeTypes = GetEnumStringList (typeof(HZBannerShowOptions.InmobiSize));
		layoutTypes = GetEnumStringList (typeof(ZallalinAdMobBanner.BannerPosition));

		// Every dropdown of one kind gets the same list, and its selection is the name of the
		// loader's current setting.
		for (int i = 0; i < admobSizeTypeItemList.Length; i++) {
			admobSizeTypeItemList [i].Init (admobSizeTypes, admobBannerLoader.ShowOption.SelectedAdMobSize.ToString());
		}
		for (int i = 0; i < facebookSizeTypeItemList.Length; i++) {
			facebookSizeTypeItemList [i].Init (facebookSizeTypes, admobBannerLoader.ShowOption.SelectedFacebookSize.ToString());
		}
		for (int i = 0; i < inmobiSizeTypeItemList.Length; i++) {
			inmobiSizeTypeItemList [i].Init (inmobiSizeTypes,admobBannerLoader.ShowOption.SelectedInmobiSize.ToString());
		}
		for (int i = 0; i < layoutTypeItemList.Length; i++) {
			layoutTypeItemList [i].Init (layoutTypes,admobBannerLoader.bannerPosition.ToString());
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ChangeAdmobBannerSizeType (DropDownItem changeItem)
	{
		try{
			// Enum.Parse throws for a name that is not a member of the enum. The catch logs the
			// error, and the options stay unchanged and the banner is not reloaded.
			HZBannerShowOptions.AdMobSize size = (HZBannerShowOptions.AdMobSize)Enum.Parse (typeof(HZBannerShowOptions.AdMobSize), changeItem.Value);
			admobBannerLoader.ShowOption.SelectedAdMobSize = size;
			admobBannerLoader.LoadBannerAd ();			
		}catch(Exception ex) {
			Debug.LogError (ex.Message);
		}

	}

	public void ChangeFacebookBannerSizeType(DropDownItem changeItem)
	{
		try{
		HZBannerShowOptions.FacebookSize size = (HZBannerShowOptions.FacebookSize)Enum.Parse (typeof(HZBannerShowOptions.FacebookSize), changeItem.Value);
		admobBannerLoader.ShowOption.SelectedFacebookSize = size;
		admobBannerLoader.LoadBannerAd ();			
		}catch(Exception ex) {
			Debug.LogError (ex.Message);
		}		
	}

	public void ChangeInmobiBannerSizeType(DropDownItem changeItem)
	{
		try{
		HZBannerShowOptions.InmobiSize size = (HZBannerShowOptions.InmobiSize)Enum.Parse (typeof(HZBannerShowOptions.InmobiSize), changeItem.Value);
		admobBannerLoader.ShowOption.SelectedInmobiSize = size;
		admobBannerLoader.LoadBannerAd ();			
		}catch(Exception ex) {
			Debug.LogError (ex.Message);
		}
	}

	public void ChangeLayoutPosition (DropDownItem changeItem)
	{
		try{
		ZallalinAdMobBanner.BannerPosition position = (ZallalinAdMobBanner.BannerPosition)Enum.Parse (typeof(ZallalinAdMobBanner.BannerPosition), changeItem.Value);
		admobBannerLoader.bannerPosition = position;
		admobBannerLoader.LoadBannerAd ();			
		}catch(Exception ex) {
			Debug.LogError (ex.Message);
		}
	}
	public List<string> GetEnumStringList(Type enumType)
	{
		List<string> targetList = new List<string>();
		// Enum.GetNames returns the names sorted by their underlying values, so the dropdown order
		// follows the enum values.
		targetList.AddRange(Enum.GetNames (enumType));
		return targetList;
	}

	public void ShowAd()
	{
		ZallalinSDK.Instance ().ShowInterstitialAds (ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
	}

	public void ShowHouseAd()
	{
		ZallalinSDK.Instance ().ShowInterstitialAds (ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
	}

	public void CloseBannerAd ()
	{
		admobBannerLoader.CloseBanner ();
	}

	public void ShowBannerAd ()
	{
		admobBannerLoader.LoadBannerAd ();
	}
}
