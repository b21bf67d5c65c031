/*
 * One answer button in a story selection, showing the answer text, an optional gold price and hint
 * styling. SetSelection fills it, and SetGoldGroup shows the price only when the answer costs gold
 * and this story's gold selection has not been bought. While enabled it listens to EVENT_BUYHINT
 * and, when a hint is bought or earned, restyles itself as the hint answer if it is the best one.
 * OnSelectSelection charges gold when needed, records the purchase and a one-time ticket reward,
 * saves a connecting story if any, and reports the pick through EVENT_SELECTION_PICK.
 */
using UnityEngine;
using System.Text;

public class StorySelectionContents : MonoBehaviour 
{
    private const string HINTSELECTIONSPRITENAME = "btn_p15_2";
    private const string NORMALSELECTIONSPRITENAME = "btn_p15_1";

    [SerializeField]
    private UISprite m_SelectionBG;
    [SerializeField]
    private UILabel m_SelectionScript;

    public Color m_HintSelectionScriptColor;
    public Color m_NormalSelectionScriptColor;

    public int curSelectionIndex
    {
        get
        {
            return this.m_CurSelectionIndex;
        }
    }
    private int m_CurSelectionIndex = 0;

    private bool m_IsPerfectAnswerSelection = false;

    public GameObject goldGroup;
    public UILabel goldLabel;
    private string m_SelectionGold = "0";

    //GetConnecting story
    private string m_ConnectingStoryPath = string.Empty;

    private bool m_IsUseHintValue = true;

    public int curSelectionGold
    {
        // Parses the stored string on each read, so non-numeric text makes Convert.ToInt32 throw.
        get{return System.Convert.ToInt32(this.m_SelectionGold);}
    }

    private string m_SelectionLikePoint = "0";

    public int curSelectionLikePoint
    {
        get {return System.Convert.ToInt32(this.m_SelectionLikePoint); }
    }

    private void OnEnable()
    {
        // Subscribing only while enabled keeps hidden buttons from reacting to hint purchases;
        // OnDisable removes the same handler.
        EventManager.EVENT_BUYHINT += EventSelectHint;
    }

    private void OnDisable()
    {
        EventManager.EVENT_BUYHINT -= EventSelectHint;
    }

    private void EventSelectHint(bool _isSaveData)
    {
        // The event flag is ignored; only answers marked best by SetSelection turn into the hint
        // style.
        SetHintSelection(this.m_IsPerfectAnswerSelection);
    }
        
	public void SetSelection(string _selectionScript, int _selectionIndex, string _likePoint, string _gold, bool _isBestPointIndex, string _connectingStoryPath = "")
	{
        if(!string.IsNullOrEmpty(_connectingStoryPath))
        {
            this.m_IsUseHintValue = false;
        }

        this.m_ConnectingStoryPath = _connectingStoryPath;
        this.m_SelectionScript.text = _selectionScript;
        this.m_CurSelectionIndex = _selectionIndex;
        this.m_SelectionLikePoint = _likePoint;

        // Gold is stored only for index 0 or below; other answers keep their current gold value,
        // which starts at "0".
        if(_selectionIndex <= 0)
        {
            this.m_SelectionGold = _gold;
        }

        SetGoldGroup();

        this.m_IsPerfectAnswerSelection = _isBestPointIndex;

        // Every answer starts in normal styling; hint styling comes only through the buy-hint
        // event.
        SetHintSelection(false);
	}

	public void OnSelectSelection()
	{
        StoryResourceData storyResourceData = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData;
        
        int convertedGold = System.Convert.ToInt32(this.m_SelectionGold);

        // Only priced answers go through purchase; a gold value of 0 goes straight to the
        // connecting story and pick event.
        if(convertedGold > 0)
        {
            CommonDefine.eScriptType scriptType = (CommonDefine.eScriptType)System.Enum.Parse(typeof(CommonDefine.eScriptType), storyResourceData.storyInfo.StoryType);

            // The purchase record is keyed by story type and story key, not by answer, so once
            // bought, later priced picks in the same story skip payment.
            bool isBuyHint = Singleton<GameBase>.Instance.dataManager.storyData.IsBuyGoldSelectionInfo(scriptType, storyResourceData.storyInfo.StoryKey);

            if(!isBuyHint)
            {
                //Check Buy
				this.DoAdjust();
				if(!Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue(this.m_SelectionGold, true))
				{
					// Without enough gold the method returns before the pick event, so no
					// selection is made.
					return;
				}

				int convertedValue = int.Parse(this.m_SelectionGold) * -1;
				Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, convertedValue.ToString());

				SaveBuyGoldSelection();

				//Get Rewards
				if(!Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(scriptType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey, CommonDefine.eGoodsType.GotyaTicket))
				{
					Singleton<GameBase>.Instance.dataManager.storyData.SaveScriptGotyaTicket(Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, storyResourceData.storyInfo.StoryKey, StorySceneManager.Instance.GetRewardGotyaTicketCount());
				}
            }
			// Cloud save runs for every priced answer, including ones already bought.
			Singleton<GameBase>.Instance.dataManager.SaveCloud();
        }

        bool m_AdjustCharacterCanTouch = true;
        
        if(!string.IsNullOrEmpty(this.m_ConnectingStoryPath))
        {
            StorySceneManager.Instance.SaveConnectingStory(this.m_ConnectingStoryPath);

            // A connecting story turns character touch off in the pick event.
            m_AdjustCharacterCanTouch = false;
        }

        // int.Parse throws if the like point string is not an integer.
        EventManager.EVENT_SELECTION_PICK(this.m_CurSelectionIndex, m_AdjustCharacterCanTouch, int.Parse(this.m_SelectionLikePoint));
	}

    private void DoAdjust()
    {
        string adjust = StorySceneManager.Instance.GetCurStoryInfo().selectGoldAdjust;

        if (string.IsNullOrEmpty(adjust) == false)
        {
        }
    }

    public void SaveBuyGoldSelection()
    {
        StoryResourceData storyResourceData = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData;

        CommonDefine.eScriptType scriptType = (CommonDefine.eScriptType)System.Enum.Parse(typeof(CommonDefine.eScriptType), storyResourceData.storyInfo.StoryType);

        Singleton<GameBase>.Instance.dataManager.storyData.SaveBuyGoldSelectionInfo(scriptType, storyResourceData.storyInfo.StoryKey);
    }

    public void SetGoldGroup()
    {
        StoryResourceData storyResourceData = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData;

        CommonDefine.eScriptType scriptType = (CommonDefine.eScriptType)System.Enum.Parse(typeof(CommonDefine.eScriptType), storyResourceData.storyInfo.StoryType);
        
        bool isBuyHint = Singleton<GameBase>.Instance.dataManager.storyData.IsBuyGoldSelectionInfo(scriptType, storyResourceData.storyInfo.StoryKey);

        int convertedGold = System.Convert.ToInt32(this.m_SelectionGold);
        // E.g. gold "300" not yet bought shows the group with label 300; once bought, or with gold
        // 0, the group is hidden and the label is left unchanged.
        this.goldGroup.SetActive(convertedGold > 0 && !isBuyHint);

        if(convertedGold > 0 && !isBuyHint)
        {
            this.goldLabel.text = convertedGold.ToString();
        }
    }

	public void SetHintSelection(bool _isBestPoint)
	{
		if(_isBestPoint)
		{
		    this.m_SelectionScript.color = m_HintSelectionScriptColor;
			m_SelectionBG.spriteName = HINTSELECTIONSPRITENAME;
		}
		else
		{
            this.m_SelectionScript.color = m_NormalSelectionScriptColor;
			m_SelectionBG.spriteName = NORMALSELECTIONSPRITENAME;
		}
	}

    private string GetAppendString(params string[] _appendString)
    {
        StringBuilder appendString = new StringBuilder();

        for(int i = 0; i < _appendString.Length; i++)
        {
            appendString.Append(_appendString[i]);
        }

        return appendString.ToString();
    }
    
    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
        }
    }
}
