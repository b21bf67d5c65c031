/*
 * Runs one story button for a boy. SetCurStoryBtn stores the boy and sets the sprite to open or
 * locked; it also shows a lock overlay until the matching item is owned. Pressing the button
 * enters the story when the story is open and the item is owned, or in test mode. Otherwise it
 * shows a tip that says which condition is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpinOffStoryUnit : MonoBehaviour 
{
	/// <summary>
	/// These values index BtnSpriteArr: 0 is the button and 1 is the lock image.
	/// </summary>
	private enum eSpriteType
	{
		button,
		lockImage,
		MAXCOUNT,
		Undefine
	}

	/// <summary>
	/// The number of stories per boy in the info list, used to compute a flat index.
	/// </summary>
	private const int STORY_COUNT = 2;
	private const string STORY_OPEN_SPRITE = "btn_p11_1";
	private const string STORY_CLOSE_SPRITE = "btn_p11_1_lock";

	[SerializeField]
	private int m_StoryIndex;
	public UISprite[] BtnSpriteArr;

	public HisRoomTip tipMent;

	CommonDefine.eCharacterType m_CurBoyType;

	bool m_IsOpenStory = false;
	bool m_IsHaveSpinOffLook = false;

	public void SetCurStoryBtn(CommonDefine.eCharacterType _curBoyType)
	{
		m_CurBoyType = _curBoyType;

		SetStoryBtnUI();
	}

	private void SetStoryBtnUI()
	{
		BtnSpriteArr[(int)eSpriteType.button].spriteName = isOpenStory() ? STORY_OPEN_SPRITE : STORY_CLOSE_SPRITE;

		BtnSpriteArr[(int)eSpriteType.lockImage].gameObject.SetActive(!isHaveCurSpinOffItem());
	}

	public void OnStoryBtn()
	{
		// && binds tighter than ||, so test mode alone is enough to enter the story.
		if (isOpenStory() && isHaveCurSpinOffItem() || Singleton<GameBase>.Instance.isTestMode)
		{
			GoStoryPage();
		}
		else if (!isOpenStory())
		{
			tipMent.DoShowTipToast(Localization.Get("HIS_ROOM_TIP_3"));
		}
		else if (!isHaveCurSpinOffItem())
		{
			tipMent.DoShowTipToast(Localization.Get("HIS_ROOM_TIP_2"));
		}
	}

	public void GoStoryPage()
	{
		string dataFileName = "Datas/{2}/SpinOffStory/SpinOffStory_{0}_{1}";
		// The format slots are: {0} the boy, {1} the story index and {2} the language folder.
		string storyDataFile = string.Format(dataFileName, m_CurBoyType, m_StoryIndex, Global_Base.GetLanguageFileString_B());

		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryBoy( m_CurBoyType );
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( CommonDefine.eScriptType.SpinOffStory, storyDataFile, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, GetCurStoryInfo() );
		// The story scene returns to His Room afterwards; all story data is set before the scene
		// change.
		Singleton<GameBase>.Instance.dataManager.storyData.backScene = CommonDefine.eScene.Scene_HisRoom;
		
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_Story );
	}

	private StoryInfo GetCurStoryInfo()
	{
		List<StoryInfo> infoDataList = new List<StoryInfo>();
		infoDataList = XmlParser.Read<StoryInfo>(string.Format("Datas/{0}/SpinOffStory/SpinOffStoryInfo", Global_Base.GetLanguageFileString_B()));
		// The info list holds STORY_COUNT entries per boy, ordered by enum value; for example, boy
		// value 3 and story 1 give index 7.
		int index = STORY_COUNT * (int)m_CurBoyType + m_StoryIndex;
		return infoDataList[index];
	}

	private bool isOpenStory()
	{
		return Singleton<GameBase>.Instance.dataManager.characterData.IsHaveSpinOffStory(m_CurBoyType, m_StoryIndex);
	}

	private bool isHaveCurSpinOffItem()
	{
		bool result = false;
		// Story 0 is tied to the boy's accessory, and any other index is tied to the spin-off look
		// with the same index.
		string have_key = (m_StoryIndex.Equals(0) == false) ? string.Format("HaveBoyLook_{0}_{1}_{2}", m_CurBoyType, CommonDefine.eBoyLookType.SpinOffLook, m_StoryIndex) : string.Format("HaveSpinOffAcc_{0}", m_CurBoyType);
		string isHave = Singleton<GameBase>.Instance.dataManager.GetData(have_key, "false");
		result = System.Convert.ToBoolean(isHave);
		
		return result;
	}
}
