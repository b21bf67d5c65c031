/*
 * One minicut thumbnail. When the minicut is opened, or in test mode, it loads the minicut image
 * by number; otherwise it loads the boy's lock image from the boy's illust bundle. Tapping an
 * opened thumbnail shows the already loaded sprite in showIllustObj without the full-illustration
 * tip.
 */
using System;
using UnityEngine;

public class RecordEpiMinicutUnit : MonoBehaviour
{
	private const string BUNDLE_HEADER = "illust_{0}";
	private const string MINICUT_HEADER = "minicut_{0}";
	private const string LOCK_HEADER = "minicut_p14_lock_{0}";
	
	public UI2DSprite lockSprite;
	public UI2DSprite minicutSprite;
	
	public RecordShowIllustObj showIllustObj;
	
	private bool m_IsOpenedMiniCut;
	
#region PUBLIC FUNC
	public void SetMiniCutObj(CommonDefine.eCharacterType _boyType, int _minicutNum, bool _isOpenedMinicut)
	{
		m_IsOpenedMiniCut = _isOpenedMinicut;
		
		if(GameBase.Instance.isTestMode) m_IsOpenedMiniCut = true;
		
		// minicutSprite is hidden while locked; lockSprite's active state is not changed here.
		minicutSprite.gameObject.SetActive(m_IsOpenedMiniCut);
		
		if(m_IsOpenedMiniCut)
		{
			string _bundleName = string.Format(MINICUT_HEADER, _minicutNum);
			
			// Only minicut number 29 is language-specific: its name gets the language suffix, and
			// it loads from the Global_Image bundle instead of the minicut bundle.
			if(_bundleName == "minicut_29") {
				_bundleName = _bundleName + "_" + Global_Base.GetLanguageFileString();
				GameBase.Instance.bundleManager.SetSpriteAsset(minicutSprite, _bundleName, BundleManager.BundleName.Global_Image, false);
			} else {
				GameBase.Instance.bundleManager.SetSpriteAsset(minicutSprite, _bundleName, BundleManager.BundleName.minicut, false);
			}
		}
		else 
		{
			BundleManager.BundleName _bundleType = GetMinicutBundleName(_boyType);
			
			string _bundleName = string.Format(LOCK_HEADER, _boyType.ToString());
			
			GameBase.Instance.bundleManager.SetSpriteAsset(lockSprite, _bundleName, _bundleType, true);
		}
	}
	
	private BundleManager.BundleName GetMinicutBundleName(CommonDefine.eCharacterType _boyType)
	{
		BundleManager.BundleName minicutBundleType;
		
		string _bundleName = string.Format(BUNDLE_HEADER, _boyType.ToString());

		// Throws if illust_ plus the boy's enum name is not a BundleName member.
		minicutBundleType = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), _bundleName);
		return minicutBundleType;
	}
	
	public void OnMinicutBtn()
	{
		if(!m_IsOpenedMiniCut) return;
		
		Debug.Log("========================onMinicutBTN CALL!!");
		
		// The sprite already on minicutSprite is reused, so no bundle is loaded on tap.
		showIllustObj.SetIllust(minicutSprite, false);
	}
#endregion	
}
