/*
 * Popup offering a story-selection hint for one boy, bought for a fixed 2000 gold or earned by
 * watching up to three rewarded videos per boy. boyType must be set before opening, since
 * OnOpenPopup builds the boy model, message, icon and counts from it. Both routes fire
 * EventManager.EVENT_BUYHINT, true for a purchase and false for a video, and then close;
 * StorySelectionContents listens to that event to restyle its answers. The video count is saved
 * per boy under SelectionAdCount_ plus the type name.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class StorySelectionBuyPop : RPopupController
{
    private const string MAX_AD_COUNT = "3";
    private const string buyHintValue = "2000";
	private const string BOY_ICON_HEADER = "item_p9_{0}";
	private const string BOY_MENT = "HINT_POP_MENT_{0}";
	private const string adjustKeyPath = "Datas/{0}/BuyHintAdjustToken";

    public UILabel boyMentLabel;
    public UILabel adCountLabel;
    public UILabel buyValueLabel;
    public GameObject characterRoot;
	public UISprite hintIconSprite;
	[HideInInspector]
	public CommonDefine.eCharacterType boyType;

    //ADs Action
    private System.Action ActionShowAD;
    private System.Action ActionShowADCancel;

	public void SetSelectionBuyPop()
	{
		//UI
		BoyObjectUnit boy = (BoyObjectUnit)Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(this.boyType));
		boy.SetPose(CommonDefine.eBoyPoseType.Pose_WholeBody, false);
        boy.transform.parent = this.characterRoot.transform;
        boy.transform.localPosition = Vector3.zero;
		boy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        boy.SetEmotion(0);

		this.boyMentLabel.text = Localization.Get(string.Format(BOY_MENT, this.boyType.ToString()));
		// Icon suffix is the enum value plus one, e.g. value 2 gives item_p9_3.
		hintIconSprite.spriteName = string.Format(BOY_ICON_HEADER, ((int)boyType+1));

		string boyADCount = Singleton<GameBase>.Instance.dataManager.GetData(string.Format("SelectionAdCount_{0}", this.boyType.ToString()), "0");
		
        // Shows the saved video count for this boy, default 0.
        this.adCountLabel.text = string.Format(Localization.Get("SELECTION_HINT_BUY_AD"), boyADCount);
        this.buyValueLabel.text = buyHintValue.ToString();
	}


    public void OnBuyCurBoySelection()
    {
		if(Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue(buyHintValue, true))
		{
			// The price string is parsed and negated, so 2000 is passed as "-2000" to remove gold.
			int convertedValue = int.Parse(buyHintValue) * -1;
			Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, convertedValue.ToString());
			OnBuyHint();
		}
    }

	public void OnBuyHint()
	{
		List<BuyHintAdjustToken> buyHintAdjustToken = new List<BuyHintAdjustToken>();
		buyHintAdjustToken = XmlParser.Read<BuyHintAdjustToken>(string.Format(adjustKeyPath, Global_Base.GetLanguageFileString_B()));

		string getAdjustKey = string.Format(Localization.Get("BOY_HINT"), Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(boyType));

		MiriRex.Instance.SendRetention(getAdjustKey);

		EventManager.EVENT_BUYHINT(true);
		OnClosePopup();
	}

    public void OnShowAD()
    {
		string boyAdCount = Singleton<GameBase>.Instance.dataManager.GetData(string.Format("SelectionAdCount_{0}",this.boyType.ToString()), "0");

		// Videos are allowed while the count is below 3; at a count of 3 or more only the
		// over-limit alert is shown.
		if(System.Convert.ToInt32(MAX_AD_COUNT) <= System.Convert.ToInt32(boyAdCount))
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, string.Empty, string.Empty, "COMMON_ALERT", Localization.Get("SELECTION_AD_OVER"), "COMMON_OK");
		}
		else
		{
			// Remove-then-add keeps each handler attached once if the button is pressed again;
			// both handlers detach themselves when either one fires.
			ActionShowAD -= EventShowADComplete;
			ActionShowADCancel -= EventShowADCancel;
			ActionShowAD += EventShowADComplete;
			ActionShowADCancel += EventShowADCancel;
			Singleton<GameBase>.Instance.SDKManager.DoShowVideo(ActionShowAD, ActionShowADCancel);
		}
    }

    private void EventShowADComplete()
    {
        ActionShowAD -= EventShowADComplete;
        ActionShowADCancel -= EventShowADCancel;

        // The reward runs as a coroutine that waits one frame before touching saved data and
        // closing the popup.
        StartCoroutine(this.GetReward());
    }
    private void EventShowADCancel()
    {
        ActionShowAD -= EventShowADComplete;
        ActionShowADCancel -= EventShowADCancel;
    }

    private IEnumerator GetReward()
    {
        yield return 0;
        string count = Singleton<GameBase>.Instance.dataManager.GetData(string.Format("SelectionAdCount_{0}", this.boyType.ToString()), "0");
        int adCount = System.Convert.ToInt32(count);

        // Incrementing the stored value, e.g. 1 becomes 2, is what eventually reaches the
        // three-video limit checked in OnShowAD.
        adCount ++;

        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format("SelectionAdCount_{0}", this.boyType.ToString()), adCount.ToString());

        //Event
        EventManager.EVENT_BUYHINT(false);

        OnClosePopup();
    }
    
    private string GetAppendString(params string[] _string)
    {
        System.Text.StringBuilder appendString = new System.Text.StringBuilder();

        for(int i = 0; i < _string.Length; i++)
        {
            appendString.Append(_string[i]);
        }

        return appendString.ToString();
    }

    public override void OnOpenPopup()
    {
        base.OnOpenPopup();
        SetSelectionBuyPop();
    }

    public override void OnClosePopup()
    {
        base.OnClosePopup();
    }
}

public class BuyHintAdjustToken
{
	public string key = string.Empty;
}
