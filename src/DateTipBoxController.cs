/*
 * Drives the date selection tip box: it listens for boy and date-type selection events, swaps the
 * background, illustration, type label and title to match, and starts the chosen date story. The
 * boy type and date type are kept in fields that the selection events set and that the title
 * lookup, button check, look checks and story launch read later. Starting a date type above 1
 * requires owning and wearing the matching couple look before a story path is chosen and the story
 * scene opens. A rewarded video button opens the preview controller once the ad completes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MelviRia;

public class DateTipBoxController : MonoBehaviour 
{
	private const string TIP_BG_NAME_HEADER			= "tipbox_p19_{0}";
	private const string DATE_TYPE_SPRITE_NAME_HEADER = "txt_p19_{0}";

	private const string DATE_ILLUST_FOLDER_NAME_HEADER = "illust_{0}";

	/// <summary>
	/// The format slot takes the language folder; the JSON loaded from it is keyed by boy type
	/// name, then indexed by date type value.
	/// </summary>
	private const string DATE_TITLE_FILEPATH = "JsonDatas/{0}/DateStoryTitledata";
	
	/// <summary>
	/// Saved as the gotya ticket reward when a date type above 1 is started and no ticket was given
	/// yet.
	/// </summary>
	private const string REWARD_GOTYA_TICKET_VALUE = "1";

	public UI2DSprite			tipBGSprite;
	public UI2DSprite			illustSprite;
	public UISprite				dateTypeSprite;
	public UILabel				dateTitle;

	public GameObject			previewRoot;
	public Animator				previewAni;

    /// <summary>
    /// Holds the enum's default value until a boy selection event arrives; InitObject uses it for
    /// the first background.
    /// </summary>
    CommonDefine.eCharacterType m_CurBoyType;

	public GameObject			dateBtnGroup;
	public UIGrid				dateBtnGrid;
	[SerializeField] private DatePreviewController m_DatePreviewCtrl;

	/// <summary>
	/// Format strings indexed by date type value, each filled with the boy type value plus one;
	/// only entries 0 to 3 are read.
	/// </summary>
	public string[]				illustFileNameHeaderArr;


	private System.Action    	ActionMovAdComplete;
	private System.Action		ActionMovAdCancel;

    CommonDefine.eDateType m_CurDateType = CommonDefine.eDateType.Undefine;

    /// <summary>
    /// Date types for which the date button group is shown; checked after each date type selection.
    /// </summary>
    public List<CommonDefine.eDateType> showBtnTypeList = new List<CommonDefine.eDateType>();


    private JSONObject m_StoryTitleJson = new JSONObject();

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps one handler per enable cycle, so
	/// repeated enabling does not fire the handlers twice.
	/// </summary>
	void OnEnable()
	{
		EventManager.EVENT_SELECT_DATE_TYPE += EventSelectDateType;
		EventManager.EVENT_SELECT_DATE_BOY  += EventSelectDateBoy;

		InitObject();
	}

	void OnDisable()
	{
		EventManager.EVENT_SELECT_DATE_TYPE -= EventSelectDateType;
		EventManager.EVENT_SELECT_DATE_BOY  -= EventSelectDateBoy;
	}

	/// <summary>
	/// Hides the preview, reloads the title JSON for the current language and redraws the
	/// background for the stored boy type.
	/// </summary>
	private void InitObject()
	{
		previewRoot.SetActive(false);

		LoadAndSetStoryTitle();

		SetTipBGSprite(m_CurBoyType);
	}

	private void LoadAndSetStoryTitle()
	{
		m_StoryTitleJson = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(DATE_TITLE_FILEPATH, Global_Base.GetLanguageFileString_B()));
		SetStoryTitle();
	}

	/// <summary>
	/// Shows nothing while no date type is chosen; otherwise takes the entry at index (int)date
	/// type under the boy's name and trims its surrounding double quotes.
	/// </summary>
	private void SetStoryTitle()
	{
        if (m_CurDateType.Equals(CommonDefine.eDateType.Undefine))
			return;

		string title =  m_StoryTitleJson[m_CurBoyType.ToString()][(int)m_CurDateType].str.Trim(new char[]{'"'});
		dateTitle.text = title;
	}

    /// <summary>
    /// The date type is stored before CheckDateBtn and SetStoryTitle run, because both read the
    /// stored value rather than the argument; the illustration uses the argument with the stored
    /// boy. Value 0 gives sprite "txt_p19_1".
    /// </summary>
    private void EventSelectDateType(CommonDefine.eDateType _selectDateType)
	{
        dateTypeSprite.spriteName = string.Format(DATE_TYPE_SPRITE_NAME_HEADER, ((int)_selectDateType + 1));

        if (!_selectDateType.Equals(CommonDefine.eDateType.Undefine))
            PlayPrevieEffect();

        SetDateIllustSprite(m_CurBoyType, _selectDateType);

		m_CurDateType = _selectDateType;

		CheckDateBtn();
		SetStoryTitle();
	}

    /// <summary>
    /// Only hides the preview and swaps the background; the stored boy is read later by the title,
    /// illustration, look checks and story launch.
    /// </summary>
    public void EventSelectDateBoy(CommonDefine.eCharacterType _selectBoyType)
	{
		previewRoot.SetActive(false);

        SetTipBGSprite(_selectBoyType);

		m_CurBoyType = _selectBoyType;
	}

	private void PlayPrevieEffect()
	{
		previewRoot.SetActive(true);
		previewAni.PlayInFixedTime("IllustAni");
	}

    private void SetTipBGSprite(CommonDefine.eCharacterType _boyType)
	{
		// Boy type value 0 gives "tipbox_p19_1".
		string tipBGSpriteName = string.Format(TIP_BG_NAME_HEADER, ((int)_boyType + 1));
		Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(tipBGSprite, tipBGSpriteName, BundleManager.BundleName.select_date_boy_illust);
	}

    private void SetDateIllustSprite(CommonDefine.eCharacterType _boyType, CommonDefine.eDateType _selectDateType)
	{
        // Date types with value 4 or more set no illustration, so the current one stays.
        if ((int)_selectDateType >= 4)
			return;

        string boyFolderName = string.Format(DATE_ILLUST_FOLDER_NAME_HEADER, _boyType.ToString());
		// The bundle comes from parsing "illust_" plus the boy's enum name into BundleName, so
		// Enum.Parse throws if no such entry exists.
		BundleManager.BundleName bundleType = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), boyFolderName);
        Debug.Log("///////////(int)_selectDateType : " + (int)_selectDateType);
		string spriteName = string.Format(illustFileNameHeaderArr[(int)_selectDateType], ((int)_boyType + 1));
		Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(illustSprite, spriteName, bundleType);
	}

	public void CheckDateBtn()
	{
        // repositionNow makes the grid lay out its children again.
        dateBtnGroup.SetActive(showBtnTypeList.Contains(m_CurDateType));
		dateBtnGrid.repositionNow = true;
	}

	//date 스토리 보기 버튼 이벤트.
	public void OnGoDateBtn()
	{
		GoStoryPage();
	}
	
	/// <summary>
	/// The script type is parsed from the date type's enum name, so both enums must share that
	/// name. Date types above 1 must pass the owned-look check and then the worn-look check;
	/// failing either shows an alert naming the needed look and returns without changing scene.
	/// </summary>
	public void GoStoryPage()
	{
        CommonDefine.eScriptType scriptType = (CommonDefine.eScriptType)Enum.Parse(typeof(CommonDefine.eScriptType), m_CurDateType.ToString());

        if (1 < (int)m_CurDateType)
		{
			if(!IsHaveCurSelectSpecialDateLook())
			{
				int boyLookIndex = GetCoupleLookIndex(m_CurDateType);
				string boyLookName = Localization.Get(string.Format("INDEX_{0}", boyLookIndex));
				string alertString = string.Format(Localization.Get("BUY_COUPLE_LOOK_ALERT"), boyLookName);

				Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"),alertString,Localization.Get("COMMON_OK"), string.Empty);
				return;
			}
			
			if(!IsWearCurSelectSpecialCoupleLook())
			{			
				int boyLookIndex = GetCoupleLookIndex(m_CurDateType);
				string boyLookName = Localization.Get(string.Format("INDEX_{0}", boyLookIndex));		
				string alertString = string.Format(Localization.Get("WEAR_COUPLE_LOOK_ALERT"), boyLookName);

				Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"),alertString,Localization.Get("COMMON_OK"), string.Empty);
				return;
			}

			bool isAlreadyGetTicket = Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(scriptType, GetCurDateStoryInfo().StoryKey, CommonDefine.eGoodsType.GotyaTicket);
		    Debug.Log("+++++++++++++++++++++ isAlreadyGetTicket: " + isAlreadyGetTicket);
			if(!isAlreadyGetTicket)
            Singleton<GameBase>.Instance.dataManager.storyData.SaveScriptGotyaTicket(scriptType, GetCurDateStoryInfo().StoryKey, REWARD_GOTYA_TICKET_VALUE);
		}

		// Slots: 0 is the date type name, 1 the boy type name, 2 the language folder.
		string dateStoryPath = "Datas/{2}/DateData/DateStory/{0}_{1}";

		string resultStoryPath = string.Format(dateStoryPath, m_CurDateType, m_CurBoyType, Global_Base.GetLanguageFileString_B());

        Debug.Log("===========================dateboy : " + m_CurBoyType);
        Singleton<GameBase>.Instance.dataManager.storyData.SetStoryBoy(m_CurBoyType);

		// A connecting story registered for this story key replaces the default path.
		string connectingStory = Singleton<GameBase>.Instance.dataManager.storyData.GetConnectingStory(scriptType, GetCurDateStoryInfo().StoryKey);
		if (!string.IsNullOrEmpty(connectingStory))
		{			
			Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData(scriptType, connectingStory, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, GetCurDateStoryInfo());
		}
		else
		{
			Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData(scriptType, resultStoryPath, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, GetCurDateStoryInfo());
		}
		// Records the selection scene as the one to return to before switching to the story scene.
		Singleton<GameBase>.Instance.dataManager.storyData.backScene = CommonDefine.eScene.Scene_SelectDate;
		
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story);
	}
	
	/// <summary>
	/// True only when the saved girl look is CoupleLook and the saved couple look's enum name
	/// equals "&lt;boy&gt;_&lt;index&gt;", with the index from GetCoupleLookIndex.
	/// </summary>
	private bool IsWearCurSelectSpecialCoupleLook()
	{
		if(!CommonDefine.eGirlLookType.CoupleLook.Equals(Singleton<GameBase>.Instance.dataManager.characterData.GetSavedGirlLookType()))
			return false;

		CommonDefine.eGirlCoupleLookType curCoupleLookType = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedGirlCoupleLookType();
		int boyLookIndex = GetCoupleLookIndex(m_CurDateType);
		
		string compareString = string.Format("{0}_{1}", m_CurBoyType, boyLookIndex);
		if(compareString.Equals(curCoupleLookType.ToString()))
			return true;

		return false;
	}

    /// <summary>
    /// Reads the saved flag under "HaveBoyLook_&lt;boy&gt;_CoupleLook_&lt;index&gt;", defaulting to
    /// "false"; Convert.ToBoolean throws if the stored text is not a boolean.
    /// </summary>
    private bool IsHaveCurSelectSpecialDateLook()
    {
        int coupleLookIndex = GetCoupleLookIndex(m_CurDateType);

		string boyLookKey = string.Format("HaveBoyLook_{0}_{1}_{2}", m_CurBoyType, CommonDefine.eBoyLookType.CoupleLook, coupleLookIndex);
		string isHaveValue = Singleton<GameBase>.Instance.dataManager.GetData(boyLookKey, "false");
    	      
		return Convert.ToBoolean(isHaveValue);
    }
	
    /// <summary>
    /// Takes the part after the first underscore of the enum name and subtracts one, so a name
    /// ending "_3" gives 2; a name without an underscore throws IndexOutOfRangeException.
    /// </summary>
    private int GetCoupleLookIndex(CommonDefine.eDateType _selectDateType)
    {
        Debug.Log("========================_selectDateType : " + _selectDateType);
        string[] dateTypeStringArr = _selectDateType.ToString().Split(new char[] { '_' });
		int coupleLookIndex = int.Parse(dateTypeStringArr[1]) - 1;
		
		return coupleLookIndex;
    }

	/// <summary>
	/// Parses the date episode XML on every call and returns the first row whose StoryType equals
	/// the date type name and whose StoryKey equals the boy name, or null if none does.
	/// </summary>
	private StoryInfo GetCurDateStoryInfo()
	{
		List<StoryInfo> dateStoryInfolist = new List<StoryInfo>();
		dateStoryInfolist = XmlParser.Read<StoryInfo>(string.Format("Datas/{0}/DateEpisodeStoryInfo", Global_Base.GetLanguageFileString_B()), false, false, false);
		
		for (int i = 0; i < dateStoryInfolist.Count; i++)
		{
            if (dateStoryInfolist[i].StoryType.Equals(m_CurDateType.ToString()) && 
                dateStoryInfolist[i].StoryKey.Equals(m_CurBoyType.ToString()))
			{
				return dateStoryInfolist[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Removing before adding keeps each handler on its delegate once, even if the button is
	/// pressed repeatedly.
	/// </summary>
	public void OnShowPreviewBtn()
	{
		ActionMovAdComplete -= EventMovAdComplete;
		ActionMovAdCancel	-= EventMovAdCancel;
		ActionMovAdComplete += EventMovAdComplete;
		ActionMovAdCancel	+= EventMovAdCancel;

		Singleton<GameBase>.Instance.SDKManager.DoShowVideo(ActionMovAdComplete, ActionMovAdCancel);
	}

	/// <summary>
	/// Both handlers are detached on either outcome, so the next video starts from empty delegates.
	/// </summary>
	private void EventMovAdComplete()
	{
		ActionMovAdComplete -= EventMovAdComplete;
		ActionMovAdCancel	-= EventMovAdCancel;

		StartCoroutine(GetReward());
	}

	private void EventMovAdCancel()
	{
		ActionMovAdComplete -= EventMovAdComplete;
		ActionMovAdCancel	-= EventMovAdCancel;
	}

	/// <summary>
	/// Waits one frame, then activates the preview controller and passes it the current boy, date
	/// type, illustration sprite and title text.
	/// </summary>
	IEnumerator GetReward()
	{
		yield return 0;
		
		m_DatePreviewCtrl.gameObject.SetActive(true);

		m_DatePreviewCtrl.InitObject(m_CurBoyType, m_CurDateType, illustSprite, dateTitle.text);
	}
}
