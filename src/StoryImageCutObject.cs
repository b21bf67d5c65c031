/*
 * Shows a story image cut with an optional frame, and for a few named images swaps in a
 * language-specific image from the Global_Image bundle; mini cuts are also recorded. SetObject
 * resolves the name and bundle through Localize_Object, loads the sprite, then either plays the
 * cut tweens or skips them. The story's next-page collider is disabled on enable and enabled again
 * by OnEndTweener or on the skip path.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryImageCutObject : StoryObjectUnit {

	public UI2DSprite objectSprite;
	public UI2DSprite frameSprite;
	public UITweener[] cutTweener;

	BundleManager.BundleName m_bundleName;
	/// <summary>
	/// Built once on first use and shared by all instances; value 0 means append the language
	/// suffix, value 1 means use the English variant only in English.
	/// </summary>
	static Dictionary<string, int> Dictionary_id = null;

	void OnEnable()
	{
		UseNextBtn(false);
	}
	
	string Localize_Object(string _ObjectName, BundleManager.BundleName _bundleName)
	{
		string Result = _ObjectName;
		if(Dictionary_id == null)
		{
			Dictionary_id = new Dictionary<string, int>(5);
			{
				Dictionary_id.Add("minicut_29",0);
				Dictionary_id.Add("photo_36",0);
				Dictionary_id.Add("photo_39",0);
				Dictionary_id.Add("photo_41",0);
				Dictionary_id.Add("photo_44",1);
			}
		}

		int id;
		// Names in the table force the Global_Image bundle, and all others keep the caller's
		// bundle. E.g. "photo_36" becomes "photo_36_" plus the language file string, and
		// "photo_44" becomes "photo_44_en" only when the language is English.
		if(Result != null && Dictionary_id.TryGetValue(Result, out id ))
		{
			switch(id)
			{
			case 0:
				Localize_BundleName();
				return  string.Format("{0}_{1}", _ObjectName,Global_Base.GetLanguageFileString());
			case 1:
				Localize_BundleName();
				if(Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English)
					return "photo_44_en";
				else 
					return _ObjectName;
			}
		}

		m_bundleName =_bundleName;
		return _ObjectName;
	}
	
	void Localize_BundleName()
	{
		m_bundleName = BundleManager.BundleName.Global_Image;
	}

	public void SetObject(string _objectName, BundleManager.BundleName _bundleName, CommonDefine.eStoryObjectType _objType, bool _isShowTweener)
	{
		// Must run before SetSpriteAsset, because it also sets m_bundleName.
		_objectName = Localize_Object(_objectName, _bundleName);
		frameSprite.gameObject.SetActive(false);

		Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(objectSprite, _objectName, m_bundleName, true);
		switch ((CommonDefine.eStoryObjectType)_objType) 
		{
		case CommonDefine.eStoryObjectType.StoryObjectCut:
			frameSprite.gameObject.SetActive(true);
			break;
		case CommonDefine.eStoryObjectType.MiniCut:
			SaveMinicutData(_objectName);
			break;
		}

		if(_isShowTweener)
		{
			for(int i = 0; i < cutTweener.Length; ++i)
			{
				cutTweener[i].enabled = true;
				cutTweener[i].ResetToBeginning();
				cutTweener[i].PlayForward();
			}
		}
		else
		{
			for(int i = 0; i < cutTweener.Length; ++i)
			{
				cutTweener[i].enabled = false;
				UseNextBtn(true);
			}
		}
	}

	public void OnEndTweener()
	{
		UseNextBtn(true);
	}

	private void UseNextBtn(bool _isUseNext)
	{
		StorySceneManager.Instance.SetNextPageColliderEnable(_isUseNext);
	}

	private void SaveMinicutData(string _imageFilePath)
	{
		// Takes the part after the first underscore, e.g. "minicut_12" records "12"; a localized
		// "minicut_29_" plus language name still records "29". A name without an underscore
		// throws.
		string[] tempText = _imageFilePath.Split('_');
		Singleton<GameBase>.Instance.dataManager.storyData.AddRecordMinicutIndex(tempText[1]);
	}
}
