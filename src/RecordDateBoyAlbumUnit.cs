/*
 * One album slot for an illustration. It asks the story data whether this unit's illustType is
 * unlocked for the boy, and test mode unlocks every slot. It then loads either the Open or the
 * Lock image from the boy's illust bundle. When tapped while unlocked, it opens the full
 * illustration in showIllustObj.
 */
using System;
using UnityEngine;

public class RecordDateBoyAlbumUnit : MonoBehaviour 
{
	private const string BUNDLE_HEADER = "illust_{0}";
	
	private enum eIllustType
	{
		Lock = 0,
		Open = 1,
		MAXCOUNT = 2,
		Undefine = 3,
	}
	
	public UI2DSprite[] illustArr;

	public string[] illustFileName;

	public CommonDefine.eScriptType illustType;

	public string fullIllustFileNameHeader;

	public RecordShowIllustObj showIllustObj;
	
	public bool isShowEndingBtn;

	private bool m_IsOpenStory;

	private CommonDefine.eCharacterType m_CurCharacterBoy;

	private BundleManager.BundleName m_CurBundleType;
	
#region PUBLIC FUNC
	public void SetAlbumUnit(CommonDefine.eCharacterType _boyType)
	{
		m_IsOpenStory = GameBase.Instance.dataManager.storyData.IsOpenIllust(illustType, _boyType.ToString());
		
		if(GameBase.Instance.isTestMode) m_IsOpenStory = true;
		
		m_CurCharacterBoy = _boyType;
		
		string _bundleName = string.Format(BUNDLE_HEADER, _boyType);
		
		// The bundle enum is parsed from illust_ plus the boy's enum name, so each boy type shown
		// here needs a matching BundleManager.BundleName member or Enum.Parse throws.
		m_CurBundleType = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), _bundleName);
		
		// Only the Open sprite's active state is switched here; the Lock sprite's active state is
		// left as it is.
		illustArr[(int)eIllustType.Open].gameObject.SetActive(m_IsOpenStory);
		
		if(m_IsOpenStory)
		{
			SetOpenIllust(m_CurBundleType);
		}
		else 
		{
			SetLockIllust(m_CurBundleType);
		}
	}
	
	//스프라이트.번들타입
	private void SetOpenIllust(BundleManager.BundleName _bundleType)
	{
		GameBase.Instance.bundleManager.SetSpriteAsset(illustArr[(int)eIllustType.Open], illustFileName[(int)eIllustType.Open], _bundleType, true);
	}
	
	private void SetLockIllust(BundleManager.BundleName _bundleType)
	{
		GameBase.Instance.bundleManager.SetSpriteAsset(illustArr[(int)eIllustType.Lock], illustFileName[(int)eIllustType.Lock], _bundleType, true);
	}
	
	public void OnSelectIllust()
	{
		if(!m_IsOpenStory) return;
		
		// The header receives the boy's enum value plus one, so the type with value 0 fills the
		// placeholder with 1.
		string _bundleName = string.Format(fullIllustFileNameHeader, (int)m_CurCharacterBoy + 1);
		
		showIllustObj.gameObject.SetActive(true);
		showIllustObj.SetIllust(m_CurBundleType, _bundleName, true, isShowEndingBtn);
	}
	
#endregion
}
