/*
 * Shows a story's cover page: the title labels, the frame and title sprites, an illustration
 * loaded from a bundle, the cover BGM and optional character prefabs. All of these are configured
 * per script type through inputUIInfo. SetCover builds the lookup dictionary and fills the UI.
 * OnEnable hides the cover and starts the story at once if the current script type's config turns
 * the cover off. Because of that lookup, SetCover must run before the object is enabled. OnClose
 * stops the music, hides the cover, clears the cover flag, fades in and starts the story.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Per-script-type cover settings, edited in the inspector and keyed by scriptType.
/// </summary>
[System.Serializable]
public class CoverUIInfo
{
	public bool isShowCover = true;

	public string titleBGName = string.Empty;
	public string frameBGName = string.Empty;

	public CommonDefine.eScriptType scriptType = CommonDefine.eScriptType.Undefine;

	public bool isShowPrefab = false;
	public CommonDefine.eBoyPoseType boyPoseType;
	
	/// <summary>
	/// Audio name passed to AudioController.Play when the cover is set.
	/// </summary>
	public string coverBGMName = "cover_originalepisode";

    //art_event_001_s 		script_event 	파일 사용.
    public bool isUseCommonBundle;

    /// <summary>
    /// When true, the type-number label reads type, dot and number; for example, type "X" with
    /// number 3 gives "X.3". Otherwise it shows the localized type name.
    /// </summary>
    public bool isShowNumInTitle = false;
}
public class StoryCoverManager : MonoBehaviour
{
	[SerializeField]
	private GameObject m_CoverObj;

	[SerializeField]
	private UILabel[] m_CoverLabelArr;
	/// <summary>
	/// Enum values are indexes into m_CoverLabelArr; MAXCOUNT is the expected array length.
	/// </summary>
	private enum eLabelType
	{
		StoryTypeNum = 0,
		StoryTitle = 1,
		StoryType = 2,

		MAXCOUNT = 3
	}

	[SerializeField]
	private UISprite[] m_CoverSpriteArr;
	/// <summary>
	/// Enum values are indexes into m_CoverSpriteArr.
	/// </summary>
	private enum eSpriteType
	{
		frameBG = 0,
		titleBG = 1,

		MAXCOUNT = 2
	}

	[SerializeField]
	private GameObject m_PrefabRoot;
	[SerializeField]
	private UI2DSprite coverIllustBG;

	public UIGrid characterGrid;

	private AudioObject m_CurCoverBGM;

	private Dictionary<CommonDefine.eScriptType, CoverUIInfo> m_UIInfoList = new Dictionary<CommonDefine.eScriptType, CoverUIInfo>();

	public CoverUIInfo[] inputUIInfo;

	void OnEnable()
	{
		InitObj();
	}

	//Frame Bg, Title Bg, 배경그림만 바꿔주면 됨.
	private void InitObj()
	{
		// The key is the script type from story data, so a type missing from inputUIInfo throws
		// KeyNotFoundException.
		if (!m_UIInfoList[GetCurScriptType()].isShowCover)
		{
			OnClose();
			return;
		}

		m_CoverObj.SetActive(true);
	}

	private void InitUIInfoList()
	{
		for (int i = 0; i < inputUIInfo.Length; i++)
		{
			// Dictionary.Add throws on a duplicate key, so each script type may appear once and
			// the list can be filled only once per instance.
			m_UIInfoList.Add(inputUIInfo[i].scriptType, inputUIInfo[i]);
		}
	}

	public void SetCover(StoryInfo _storyInfo)
	{
		InitUIInfoList();
		string coverImgName = string.Format("{0}_HEAD", _storyInfo.StoryType);

		m_CoverLabelArr[((int)eLabelType.StoryTitle)].text = _storyInfo.Title;
		m_CoverLabelArr[((int)eLabelType.StoryType)].text = Localization.Get(_storyInfo.StoryType);

		// Labels and sprites use the type parsed from the story info, while the cover check and
		// boy pose use GetCurScriptType from story data.
		CommonDefine.eScriptType scripType = (CommonDefine.eScriptType)Enum.Parse(typeof(CommonDefine.eScriptType), _storyInfo.StoryType);

		if (m_UIInfoList[scripType].isShowNumInTitle)
		{
			m_CoverLabelArr[((int)eLabelType.StoryTypeNum)].text = _storyInfo.StoryType + "." + _storyInfo.StoryNum;
		}
		else
		{
            m_CoverLabelArr[((int)eLabelType.StoryTypeNum)].text = Localization.Get(_storyInfo.StoryType);
		}

		m_CoverSpriteArr[((int)eSpriteType.frameBG)].spriteName = m_UIInfoList[scripType].frameBGName;
		m_CoverSpriteArr[((int)eSpriteType.titleBG)].spriteName = m_UIInfoList[scripType].titleBGName;

		//배경그림 변경.
		if (m_UIInfoList[GetCurScriptType()].isShowCover)
		{
			// IllustFileName holds "bundle,sprite": the first part is parsed as a BundleName, the
			// second is the sprite name, so at least two entries are needed.
			string[] tempIllustArr = _storyInfo.IllustFileName.Split(',');
			BundleManager.BundleName boundleType = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), tempIllustArr[0]);

			Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(coverIllustBG, tempIllustArr[1], boundleType, false);
		}

		// The handle is kept so OnClose can stop this BGM.
		m_CurCoverBGM = AudioController.Play(m_UIInfoList[scripType].coverBGMName);

		if (m_UIInfoList[scripType].isShowPrefab)
		{

			// ShowCharacterType is a comma list of eCharacterType names, each spawned in order.
			string[] characterArr = _storyInfo.ShowCharacterType.Split(',');
			for (int i = 0; i < characterArr.Length; i++)
			{
				ShowCharacter((CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), characterArr[i]));
			}

			characterGrid.repositionNow = true;
		}
	}

	private CommonDefine.eScriptType GetCurScriptType()
	{
		return Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;
	}

	private void ShowCharacter(CommonDefine.eCharacterType _characterType)
	{
        // Enum values below 6 are treated as boys, girl gets the girl unit, and every other value
        // is treated as an NPC shown with emotion 0.
        if ( ((int)_characterType) < 6 )
        {

            BoyObjectUnit tempObject = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_characterType);
            tempObject = Instantiate(tempObject) as BoyObjectUnit;
            tempObject.transform.parent = m_PrefabRoot.transform;
            tempObject.transform.localScale = Vector3.one;
            // Every boy on the cover takes the pose configured for the current script type.
            tempObject.SetPose(m_UIInfoList[GetCurScriptType()].boyPoseType, false);
            tempObject.SetEmotion(0);
        }
		else if (_characterType.Equals(CommonDefine.eCharacterType.girl))
		{
			GirlObjectUnit tempObject = Singleton<GameBase>.Instance.dataManager.characterData.GetGirlUnit() as GirlObjectUnit;
			tempObject = Instantiate(tempObject) as GirlObjectUnit;
			tempObject.transform.parent = m_PrefabRoot.transform;
			tempObject.transform.localScale = Vector3.one;
			tempObject.transform.localPosition = Vector3.zero;
            tempObject.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default);
			tempObject.SetEmotion(0);
		}
		else
		{
			NPCObjectUnit tempObject = Singleton<GameBase>.Instance.dataManager.characterData.GetNPCUnit(_characterType);
			tempObject = Instantiate(tempObject) as NPCObjectUnit;
			tempObject.transform.parent = m_PrefabRoot.transform;
			tempObject.transform.localScale = Vector3.one;
			tempObject.transform.localPosition = Vector3.zero;
			tempObject.SetNPC(0, CommonDefine.eOldType.Default);
		}
	}

	public void OnClose()
	{
		// The null check covers a close before SetCover ever played music.
		if (m_CurCoverBGM != null && m_CurCoverBGM.IsPlaying())
		{
			m_CurCoverBGM.Stop();
		}

		m_CoverObj.SetActive(false);
		// The flag is cleared before the fade and the story start.
		StorySceneManager.Instance.isOnCoverPage = false;
		Singleton<GameBase>.Instance.pageEffectManager.StartEffect(RPageEffectManager.eEffectType.FadeIn);
		StorySceneManager.Instance.SetStoryStart();
	}
}
