/*
 * Builds the choice buttons for a story selection, tracks which choice gives the most like points
 * and handles the hint that marks that choice. SetSelections gathers up to three script lines, the
 * gold cost and the like points from ScriptData and passes them to SetSelection, which creates one
 * StorySelectionContents per line. Picks arrive through EventManager.EVENT_SELECTION_PICK.
 * EventSelectionPick may award like points, saves the chosen index, destroys the buttons and
 * re-enables the next-page tap. Hint purchases raise EVENT_BUYHINT, and EventBuyHintSelection
 * hides the hint group and, when asked, stores a per-character bought flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StorySelectionManager : ObjectManager {

	[SerializeField]
	private GameObject m_SelectionRoot;
	[SerializeField]
	private StorySelectionContents m_SelectionObj;
	[SerializeField]
	private GameObject m_GoldGroup;

	[SerializeField]
	private StorySelectionBuyPop m_BuySelectionPop;

	[SerializeField]
	private UIGrid m_SelectionGrid;

	[SerializeField]
	private GameObject m_HintGroup; 

	[SerializeField]
	private UISprite m_CharacterHintSprite;

	// 호감도
	[SerializeField]
	private LikePointContents m_LikePoint;

	/// <summary>
	/// Kept in creation order, so the pick index and m_BestSelectionIndex index into it directly.
	/// </summary>
	private List<StorySelectionContents> m_SelectionObjList = new List<StorySelectionContents>();

	private int m_BestSelectionIndex;
	/// <summary>
	/// The character type held as its enum name text; it is parsed back with Enum.Parse wherever
	/// the enum is needed.
	/// </summary>
	string m_CharacterType;
	
	private string curSelectionNum = string.Empty;

	// 힌트 구매를 사용할 것인가(연결되는 스토리일때는 사용 불가)
	private bool m_IsUseBuyHint = true;

	void OnEnable()
	{
		Init();

		// Subscribed on enable and removed on disable, so only an active manager reacts to picks
		// and hint purchases.
		EventManager.EVENT_SELECTION_PICK += EventSelectionPick;
		EventManager.EVENT_BUYHINT += EventBuyHintSelection;
	}

	void OnDisable()
	{
		EventManager.EVENT_SELECTION_PICK -= EventSelectionPick;
		EventManager.EVENT_BUYHINT -= EventBuyHintSelection;
	}

	private void Init()
	{
		InitVisible();
	}

	private void InitVisible()
	{
		m_GoldGroup.SetActive(false);
		m_HintGroup.SetActive(false);
	}

	private void ResetObject() 
	{
		Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup(false, true);
		StorySceneManager.Instance.SetTopGroupVisible(true);
		m_SelectionObjList.Clear();
		
		DestroyChildObj(m_SelectionRoot);
		InitVisible();
	}

	private void EventSelectionPick(int _selectionIndex, bool _isUseOnNext, int _point)
	{
		CommonDefine.eScriptType scriptType = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;
		// Points are awarded when this story's like-point reward is still unclaimed and the pick
		// is worth more than zero; Episode and Competition scripts award them on every pick.
		if((!IsAlreadyGetLikePoint() && _point > 0) || scriptType.Equals(CommonDefine.eScriptType.Episode) || scriptType.Equals(CommonDefine.eScriptType.Competition))
		{
			// Marks the reward as taken before adding points, so the first condition fails when
			// the story is replayed.
			SaveLikePoint();

			// 호감도-포인트 증가
			Singleton<GameBase>.Instance.dataManager.storyData.SaveStoryLikePoint((CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), m_CharacterType), m_SelectionObjList[_selectionIndex].curSelectionLikePoint.ToString(), Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey, true);
			m_LikePoint.StartLikePointEffect(m_SelectionObjList[_selectionIndex].curSelectionLikePoint);
		}
		// Saved before ResetObject clears m_SelectionObjList; the list lookups above must also
		// happen before that clear.
		StorySceneManager.Instance.storyDataMng.SaveLastSelectionIndex(_selectionIndex);
		ResetObject();
		StorySceneManager.Instance.SetNextPageColliderEnable(true);
		if (_isUseOnNext) 
		{
			StorySceneManager.Instance.OnNextEpisodePageBtn(false, -1);
		}
	}

	private void DestroyChildObj(GameObject _Root)
	{
		foreach (Transform item in _Root.transform) 
		{
			Destroy(item.gameObject);    
		}
	}

	public void OnBuyHint()
	{
		m_BuySelectionPop.boyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), m_CharacterType);
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce(m_BuySelectionPop);
	}

	/// <summary>
	/// Raising the event with true makes EventBuyHintSelection store the bought flag for the
	/// current character.
	/// </summary>
	public void OnBuyHintOK()
	{
		EventManager.EVENT_BUYHINT(true);
	}

	private bool IsAlreadyGetLikePoint()
	{
		CommonDefine.eScriptType scriptType = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;
		// The key is the story key plus "_gold"; SaveLikePoint builds the same key, so the two
		// must stay in step.
		string key = string.Format("{0}_{1}", StorySceneManager.Instance.GetCurStoryInfo().StoryKey, "gold");
		return Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(scriptType, key, CommonDefine.eGoodsType.LikePoint);
	}

	private void SaveLikePoint()
	{
		CommonDefine.eScriptType scriptType = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;
		string key = string.Format("{0}_{1}", StorySceneManager.Instance.GetCurStoryInfo().StoryKey, "gold");
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryRewardItem(scriptType, key, CommonDefine.eGoodsType.LikePoint, true);
	}

	public void SetSelections(ScriptData _scriptData, CommonDefine.eStoryObjectType _type, bool _isHaveConnectingStory)
	{
		// The hint group starts visible only while the like-point reward is unclaimed;
		// SetSelection may change it again.
		m_HintGroup.SetActive(!IsAlreadyGetLikePoint());

		Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup(true, true);
		StorySceneManager.Instance.SetTopGroupVisible(false);

		StorySceneManager.Instance.SetNextPageColliderEnable(false);
		int curSelectionGold = 0;
		if(string.IsNullOrEmpty(_scriptData.SelectionGold) == false)
		{
			// SelectionGold may be a comma list, and the first positive entry is the cost:
			// "0,150,0" gives 150, while all zeros give 0.
			string selectionTemp = RemoveCommaZeroData(_scriptData.SelectionGold);
			curSelectionGold = Convert.ToInt32(selectionTemp);
		}

		List<string> curScriptList = new List<string>();
		
		if(string.IsNullOrEmpty(_scriptData.Script_1) == false)
		{
			curScriptList.Add(_scriptData.Script_1);
		}
		if(string.IsNullOrEmpty(_scriptData.Script_2) == false)
		{
			curScriptList.Add(_scriptData.Script_2);
		}
		if(string.IsNullOrEmpty(_scriptData.Script_3) == false)
		{
			curScriptList.Add(_scriptData.Script_3);
		}
		// SetSelection indexes these by line, so there must be at least as many like-point entries
		// as script lines.
		string[] curLikePoint = StorySceneManager.Instance.GetSplitString(_scriptData.LikePoint);
		SetSelection(curSelectionGold, curScriptList, curLikePoint, _type, _scriptData.CharacterType, _isHaveConnectingStory);
	}

	private void EventBuyHintSelection(bool _isSaveData)
	{
		m_HintGroup.SetActive(false);

		if(_isSaveData)
		{
			// The key is "BuySelectionHint_" plus the character name, matching
			// CheckBuyNormalHintSelection; the stored "True" parses back with Convert.ToBoolean.
			string key = GetAppendString("BuySelectionHint_", m_CharacterType.ToString());
			Singleton<GameBase>.Instance.dataManager.SaveCurData(key, "True");

			DoAdjust();
			m_HintGroup.SetActive(false);
		}
		
		// The sound plays whether or not the purchase is saved.
		AudioController.Play("popup_lovemeter");
	}

	private void DoAdjust()
	{
		CommonDefine.eCharacterType boyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), m_CharacterType.ToString());
		string curAdjust = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterInfo(boyType).HintAdjust;
		// The message is sent only when the character has a HintAdjust value; that value is not
		// used beyond this check.
		if(string.IsNullOrEmpty(curAdjust) == false)
		{
			string characterName = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(boyType);
			MiriRex.Instance.SendRetention(string.Format(Localization.Get("BOY_HINT"), characterName));
		}
	}

	public void SetSelection(int _selectionGold, List<string> _scriptList, string[] _likePoint, CommonDefine.eStoryObjectType _type, string _characterType, bool _isHaveConnectingStory)
	{
		// Like points {"1","3","3"} give index 1, because only a strictly greater value replaces
		// the best, so ties keep the earliest choice.
		m_BestSelectionIndex = GetBestPointSelectionIndex(_likePoint);
		m_CharacterType = _characterType;

		SetHintGroup(m_CharacterType.ToString ());

		for(int i = 0; i < _scriptList.Count; ++i)
		{
			StorySelectionContents instance = Instantiate(m_SelectionObj) as StorySelectionContents;
			instance.transform.parent = m_SelectionRoot.transform;
			instance.transform.localScale = Vector3.one;

			string tempScript = _scriptList[i];
			string tempEpisodeKey = string.Empty;
			// Connected stories store each line as "text,episodeKey"; any such line turns hint
			// buying off, and nothing in this class sets it back to true.
			if(_isHaveConnectingStory)
			{
				string[] tempArr = _scriptList[i].Split(',');
				tempScript = tempArr[0];
				tempEpisodeKey = tempArr[1];
				m_IsUseBuyHint = false;
			}
			// The gold text goes back through RemoveCommaZeroData, which returns a positive number
			// unchanged and "0" for zero or less.
			instance.SetSelection(tempScript, i, _likePoint[i], RemoveCommaZeroData(_selectionGold.ToString()), (m_BestSelectionIndex == i), tempEpisodeKey);

			m_SelectionObjList.Add(instance);
		}
		m_SelectionGrid.repositionNow = true;
		// EVENT_BUYHINT(false) hides the hint group without saving a purchase. It fires on every
		// date selection, and on a normal selection once the hint has been bought.
		if(SetHintContentsActive(_type))
		{
			EventManager.EVENT_BUYHINT(false);
		}
	}

	private string RemoveCommaZeroData(string _data)
	{
		// Every entry must parse as an int or int.Parse throws; an empty string also throws,
		// because it splits into one empty entry.
		string[] selectionData = _data.Split(',');
		for(int i = 0; i < selectionData.Length; ++i)
		{
			if(int.Parse(selectionData[i]) > 0)
			{
				return selectionData[i];
			}
		}
		return (0).ToString();
	}

	private bool SetHintContentsActive(CommonDefine.eStoryObjectType _type)
	{
		bool isSeletion = false;
		if(_type.Equals(CommonDefine.eStoryObjectType.Selection))
		{
			isSeletion = CheckBuyNormalHintSelection();
		}
		else if(_type.Equals(CommonDefine.eStoryObjectType.Selection_Date))
		{
			isSeletion = CheckBuyGoldHintSelection();
		}
		return isSeletion;
	}

	private bool CheckBuyNormalHintSelection()
	{
		// With buying disabled the hint is given free: the best choice is marked and the group
		// hidden, but the return value still reflects only the stored purchase.
		if(!m_IsUseBuyHint)
			m_HintGroup.SetActive(false);

		string key = GetAppendString("BuySelectionHint_", m_CharacterType.ToString());
		string buyState = Singleton<GameBase>.Instance.dataManager.GetData(key, "False" );
		if( Convert.ToBoolean(buyState) || (m_IsUseBuyHint == false))
		{
			m_HintGroup.SetActive(false);
			m_SelectionObjList[m_BestSelectionIndex].SetHintSelection(true);
		}
		else
		{
			m_HintGroup.SetActive(true);
		}

		return Convert.ToBoolean(buyState);
	}

	private bool CheckBuyGoldHintSelection()
	{
		// Date selections always report true, so SetSelection raises EVENT_BUYHINT(false) for
		// them.
		return true;
	}

	private int GetBestPointSelectionIndex(string[] _likePoint)
	{
		int bestSelectionIndex = 0;
		int curBestValue = 0;
		for(int i = 0; i < _likePoint.Length; ++i)
		{
			// Every entry must parse; a value of zero or less never beats the starting 0, so
			// all-zero points select index 0.
			if(Convert.ToInt32(_likePoint[i]) > curBestValue)
			{
				bestSelectionIndex = i;
				curBestValue = Convert.ToInt32(_likePoint[i]);
			}
		}

		return bestSelectionIndex;
	}

	/// <summary>
	/// Shows the hint group only while the hint is not bought; a purchase also raises
	/// EVENT_BUYHINT(true) so the flag is saved.
	/// </summary>
	private void SetBuyHintComplete(bool _isBuy)
	{
		m_HintGroup.SetActive(!_isBuy);

		if(_isBuy)
		{
			EventManager.EVENT_BUYHINT(true);
		}
	}

	private void SetHintGroup(string _characterType)
	{
		CommonDefine.eCharacterType chartype = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), _characterType);
		
		System.Text.StringBuilder hintSpriteBuilder = new System.Text.StringBuilder();
		// The sprite name is "item_p9_" plus the enum value plus one, so enum value 0 gives
		// "item_p9_1".
		hintSpriteBuilder.Append("item_p9_");
		hintSpriteBuilder.Append((int)chartype + 1);
		m_CharacterHintSprite.spriteName = hintSpriteBuilder.ToString();
		CommonDefine.eCharacterType boyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), _characterType);
	}

	/// <summary>
	/// Joins the three parts with underscores, e.g. ("a", "b", "3") gives "a_b_3".
	/// </summary>
	private string GetAppendStringPutBar(string _key, string _curFileName, string _curStoryIndex)
	{
		System.Text.StringBuilder target = new System.Text.StringBuilder();
		target.Append(_key);
		target.Append("_");
		target.Append(_curFileName);
		target.Append("_");
		target.Append(_curStoryIndex);
		return target.ToString();
	}
	
	/// <summary>
	/// Concatenates every part in order with no separator.
	/// </summary>
	private string GetAppendString(params string[] _string)
	{
		System.Text.StringBuilder target = new System.Text.StringBuilder();
		for(int i = 0; i < _string.Length; ++i)
		{
			target.Append(_string[i]);
		}
		return target.ToString();
	}

}
