/*
 * Promotional popup. On enable it shows the Korean main sprite, or a global sprite named by
 * language. The icon ad is hidden while the popup is open and restored on close. GoNetwork opens a
 * store page and, the first time only, saves rewardKey as true and writes to the cloud.
 */
using UnityEngine;

public class PrevADPop : RPopupController
{
	public string rewardKey = string.Empty;
	public string rewardValue = string.Empty;
	public UISprite m_KR_MainSprite;
	public UISprite m_Global_MainSprite;

	private void OnEnable()
	{
		Localize ();
	}

	private void Localize(){
		if(Singleton<GameBase>.Instance.m_Lang == SystemLanguage.Korean)
		{
			m_KR_MainSprite.gameObject.SetActive(true);
			m_Global_MainSprite.gameObject.SetActive(false);

		}
		else
		{
			m_KR_MainSprite.gameObject.SetActive(false);
			m_Global_MainSprite.gameObject.SetActive(true);
			m_Global_MainSprite.spriteName = string.Format("popup_event1_{0}", Global_Base.GetLanguageFileString());
		}

	}

	public override void OnOpenPopup ()
	{
		base.OnOpenPopup ();

		Singleton<GameBase>.Instance.SDKManager.iconAdView (false);

	}

	public override void OnClosePopup ()
	{
		base.OnClosePopup ();
		Singleton<GameBase>.Instance.SDKManager.iconAdView (true);
	}

	public void GoNetwork(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.partnerapp");
		// The stored value must parse as a bool; the "false" default covers a missing key.
		if(!bool.Parse (Singleton<GameBase>.Instance.dataManager.GetData(rewardKey, "false")))
		{
			Singleton<GameBase>.Instance.dataManager.SaveCurData (rewardKey, "true");
			Singleton<GameBase>.Instance.dataManager.SaveCloud ();
		}
	}
}
