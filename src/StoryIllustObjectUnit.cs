/*
 * Shows a story illustration loaded from an asset bundle, plays or skips its UI tweens, and for an
 * end illustration records it as opened and lets a tap toggle the overlay UI. While enabled it
 * listens for a successful post from TwitterManager. OnShareTwitteBtn reads the share text, image
 * and reward from a language-specific JSON file and posts them. OnShareSuccess then pays the
 * reward as gold, stores a per-story shared flag and hides the share button. Taps go through
 * OnIllustSelect, which does nothing until isCanNext is set by OnEndTweener or by SetIllust
 * without tweens.
 */
using UnityEngine;
using MelviRia;
using System;

public class StoryIllustObjectUnit : StoryObjectUnit {

	/// <summary>
	/// Key format for the saved share flag: {0} is the current script type and {1} the story key,
	/// so the flag is kept per story and CheckTwitterBtn and OnShareSuccess must build it the same
	/// way.
	/// </summary>
	private const string SHARE_SAVE_HEAD = "ShareSave_{0}_{1}";

	private const string ILLUST_FILE_HEADER = "illust_{0}";

	public UI2DSprite illustSprite;
	public GameObject endIllustObj;
	/// <summary>
	/// Set by SetIllust; decides whether a tap toggles the overlay or moves to the next page.
	/// </summary>
	private bool m_IsEndIllust;
	/// <summary>
	/// Starts true because the overlay begins visible; VisibleUI flips it before choosing a tween
	/// direction.
	/// </summary>
	private bool m_IsUIShow = true;

	public UITweener tweener;
	public GameObject twitterBtn;

	public UIGrid btnGrid;

	public UITweener[] illustUITweener;

	/// <summary>
	/// Gold amount as text, filled from the share JSON in OnShareTwitteBtn and paid out in
	/// OnShareSuccess.
	/// </summary>
	public string shareRewardValue;

	public Collider2D illustCollider;

	/// <summary>
	/// Gate for OnIllustSelect; it is set to true by OnEndTweener and nothing in this class sets it
	/// back to false.
	/// </summary>
	private bool isCanNext;

	void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so only an enabled illustration reacts to post
		// results.
		Singleton<TwitterManager>.Instance.OnTwitterPostSuccess += OnShareSuccess;
		CheckTwitterBtn();
	}

	void OnDisable()
	{
		Singleton<TwitterManager>.Instance.OnTwitterPostSuccess -= OnShareSuccess;
	}

	private void CheckTwitterBtn()
	{
		if(twitterBtn == null)	return;

		if(btnGrid != null)
			btnGrid.repositionNow = true;

		// A missing key defaults to "false"; Boolean.Parse reads the stored "true" or "false" text
		// without regard to case and throws on any other text.
		string isAlreayShare = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(SHARE_SAVE_HEAD, StorySceneManager.Instance.GetCurScriptType(), StorySceneManager.Instance.GetCurStoryInfo().StoryKey), "false");
		bool isShared = Boolean.Parse(isAlreayShare);
		twitterBtn.SetActive(!isShared);
		btnGrid.repositionNow = true;
	}

	public void OnEndTweener()
	{
		isCanNext = true;
	}

	// 트위터 보상
	private void OnShareSuccess()
	{
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, shareRewardValue );
		string msgValue = string.Format(Localization.Get("GET_GOLD"), shareRewardValue );
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject,string.Empty, string.Empty, Localization.Get ("COMMON_ALERT"), msgValue, Localization.Get ("COMMON_OK"), string.Empty, false, false);
		// The flag is saved before CheckTwitterBtn so that call reads "true" and hides the button;
		// SaveCloud runs after the local save.
		Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(SHARE_SAVE_HEAD, StorySceneManager.Instance.GetCurScriptType(), StorySceneManager.Instance.GetCurStoryInfo().StoryKey), "true");
		CheckTwitterBtn();
		Singleton<GameBase>.Instance.dataManager.SaveCloud();
	}

	public void SetIllust(string _fileName, bool _isShowTweener, bool _isEndIllust = false)
	{
		m_IsEndIllust = _isEndIllust;

		if(endIllustObj != null)
			endIllustObj.SetActive(m_IsEndIllust);

		if(m_IsEndIllust)
		{
			Debug.LogFormat("==========~~~~~~~~~~~~ illust scriptType : {0}\t/ storyKey : {1} ", StorySceneManager.Instance.GetCurScriptType(), StorySceneManager.Instance.GetCurStoryInfo().StoryKey);
			// Only end illustrations are recorded as opened, keyed by the current script type and
			// story key.
			Singleton<GameBase>.Instance.dataManager.storyData.SaveOpenIllust(StorySceneManager.Instance.GetCurScriptType(), StorySceneManager.Instance.GetCurStoryInfo().StoryKey);
		}

		BundleManager.BundleName bundleName;
		CommonDefine.eCharacterType boyType = Singleton<GameBase>.Instance.dataManager.storyData.curStoryBoy;
		// _fileName must be "BundleName,sprite": e.g. "Global_Image,illust_3" parses Global_Image
		// as the bundle enum and loads sprite illust_3 from it. A missing comma throws on
		// sourceArr[1], and an unknown bundle name makes Enum.Parse throw.
		string[] sourceArr = _fileName.Split(',');
		bundleName = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), sourceArr[0]);
		Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(illustSprite, sourceArr[1], bundleName, true);

		if(_isShowTweener)
		{
			// Each tweener is re-enabled and replayed from its start; taps stay blocked until
			// OnEndTweener sets isCanNext.
			for(int i = 0; i < illustUITweener.Length; ++i)
			{
				illustUITweener[i].enabled = true;
				illustUITweener[i].ResetToBeginning ();
				illustUITweener[i].PlayForward();
			}
		}
		else
		{
			// Without tweens the image is ready at once, so taps are allowed immediately and the
			// tweeners are disabled so they do not run.
			OnEndTweener();
			for(int i = 0; i < illustUITweener.Length; ++i)
			{
				illustUITweener[i].enabled = false;
			}
		}
	}

	public void OnGoWaitRoomBtn()
	{
		// Same advance call that OnIllustSelect uses for non-end illustrations, after which this
		// object hides itself.
		StorySceneManager.Instance.OnNextEpisodePageBtn(false, -1);
		gameObject.SetActive(false);
	}

	public void OnShareTwitteBtn()
	{
		// The path depends on the language string; the loaded data is then indexed first by the
		// boy type name and then by the current script type name.
		MelviRia.JSONObject shareJson = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/ShareInfo/ShareInfoData", Global_Base.GetLanguageFileString_B()));
		CommonDefine.eCharacterType boyType = Singleton<GameBase>.Instance.dataManager.storyData.curStoryBoy;
		Debug.LogFormat("=-=-=-=-=-=--=-= boyType : {0}\t/\tscriptType : {1}", boyType.ToString(), StorySceneManager.Instance.GetCurScriptType());
		MelviRia.JSONObject shareJsonData = shareJson[boyType.ToString()][StorySceneManager.Instance.GetCurScriptType().ToString()];
		Texture2D commonImage = Singleton<GameBase>.Instance.bundleManager.GetTextureAsset(ToString(shareJsonData["BundleName"]), BundleManager.BundleName.Global_Sns);
		string majorMentKey = ToString(shareJsonData["MajorMentKey"]);
		string commentMentKey = ToString(shareJsonData["CommonMentKey"]);
		string name = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(boyType);
		shareRewardValue = ToString(shareJsonData["SharePoint"]);
		// The localized comment text is a format string: {0} receives the boy's name and {1} the
		// localized major text.
		string msg = string.Format(Localization.Get(commentMentKey), name, Localization.Get(majorMentKey));

		Singleton<TwitterManager>.Instance.OnTwitterScreenShotPosting(msg, commonImage);
	}

	private string ToString(MelviRia.JSONObject _jsonData)
	{

		// JSON string values may keep their surrounding double quotes; Trim removes them from both
		// ends only, leaving inner quotes.
		return _jsonData.str.Trim(new Char[]{'\"'});
	}

	public void OnIllustSelect()
	{
		if(isCanNext == false)	return;
		if(m_IsEndIllust)
		{
			VisibleUI();
		}
		else
		{
			StorySceneManager.Instance.OnNextEpisodePageBtn(false, -1);
		}
	}

	private void VisibleUI()
	{
		// The flag is toggled first: when it becomes true the tweens play in reverse, and when it
		// becomes false they are re-enabled and play forward.
		m_IsUIShow = !m_IsUIShow;
		if(m_IsUIShow)
		{
			for(int i = 0; i < illustUITweener.Length; ++i)
			{
				illustUITweener[i].PlayReverse();
			}
		}
		else
		{
			for(int i = 0; i < illustUITweener.Length; ++i)
			{
				illustUITweener[i].enabled = true;
				illustUITweener[i].PlayForward();
			}
		}
	}
}
