/*
 * Shows one boy's hint-purchase entry and lets the player buy it for gold. SetUnitObj must be
 * called first: it stores the boy type that every later method uses, reads the saved purchase flag
 * under the key BuySelectionHint_ plus the type name, and fills the sprite, name and have/price
 * display. Pressing the button opens a confirm popup that calls CheckBuy on this object. CheckBuy
 * spends the gold, and OnBuyOk saves the flag as "true", sends retention events, switches the
 * display to owned and reloads the flag so later presses do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class BuyHintUnit : MonoBehaviour 
{
    private const string adjustKeyPath = "Datas/{0}/BuyHintAdjustToken";

    private const string CHARACTER_PIC_HEADER = "item_p9_";

    public UISprite characterSprite;
    public UILabel nameTagLabel;
    public UILabel haveStateLabel;
    public GameObject[] haveStateObj;

    private enum eHaveState
    {
        Have,
        DontHave,
        undefine,
    }

    /// <summary>
    /// Cached purchase flag; OnBuyHintBtn returns at once while it is true.
    /// </summary>
    private bool m_IsBuyhint = false;

    private CommonDefine.eCharacterType m_BoyType = CommonDefine.eCharacterType.Undefine;

    public void SetUnitObj(CommonDefine.eCharacterType _boyType)
    {
        this.m_BoyType = _boyType;

        StringBuilder keyString = new StringBuilder();
        keyString.Append("BuySelectionHint_");
        keyString.Append(_boyType.ToString());

        string isBuyHint = Singleton<GameBase>.Instance.dataManager.GetData(keyString.ToString(), "false");

        // The saved value must parse as a boolean ("true" or "false", any case) or
        // Convert.ToBoolean throws; unsaved entries default to "false".
        bool convertedIsBuy = System.Convert.ToBoolean(isBuyHint);
        this.m_IsBuyhint = convertedIsBuy;
        SetHaveStateObj(convertedIsBuy);
        SetBasicUI(_boyType);
    }

    /// <summary>
    /// Re-reads only the saved flag into m_IsBuyhint without touching the UI; OnBuyOk calls it
    /// after saving so the cache matches storage.
    /// </summary>
    private void SaveLoad()
    {
        StringBuilder keyString = new StringBuilder();
        keyString.Append("BuySelectionHint_");
        keyString.Append(m_BoyType.ToString());

        string isBuyHint = Singleton<GameBase>.Instance.dataManager.GetData(keyString.ToString(), "false");

        bool convertedIsBuy = System.Convert.ToBoolean(isBuyHint);
        this.m_IsBuyhint = convertedIsBuy;
    }

    private void SetBasicUI(CommonDefine.eCharacterType _boyType)
    {
        StringBuilder spriteName = new StringBuilder();

        spriteName.Append(CHARACTER_PIC_HEADER);
        // Sprite suffix is the enum value plus one, so a type with value 0 uses item_p9_1.
        spriteName.Append(((int)_boyType+1));

        this.characterSprite.spriteName = spriteName.ToString();

        string boyName = string.Format(Localization.Get("BOY_HINT"), Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(_boyType));

        this.nameTagLabel.text = boyName;
    }

    public void OnBuyOk()
    {
        StringBuilder keyString = new StringBuilder();
        keyString.Append("BuySelectionHint_");
        keyString.Append(this.m_BoyType.ToString());

        AudioController.Play("popup_lovemeter");

        DoAdjust();

        // Saving the flag before SaveLoad runs is what lets the reload see "true".
        Singleton<GameBase>.Instance.dataManager.SaveCurData(keyString.ToString(), "true");

		List<BuyHintAdjustToken> buyHintAdjustToken = new List<BuyHintAdjustToken>();
		
		buyHintAdjustToken = XmlParser.Read<BuyHintAdjustToken>(string.Format(adjustKeyPath, Global_Base.GetLanguageFileString_B()));

		// nameTagLabel holds the BOY_HINT text set in SetBasicUI, so this sends the same string
		// DoAdjust sends; DoAdjust adds a second send only when HintAdjust is set.
		MiriRex.Instance.SendRetention(this.nameTagLabel.text);
        
        SetHaveStateObj(true);

        SaveLoad();
    }

    private void DoAdjust()
    {
        string adjust = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterInfo(this.m_BoyType).HintAdjust;

        if(string.IsNullOrEmpty(adjust) == false)
        {
            string boyName = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(this.m_BoyType);

            MiriRex.Instance.SendRetention(string.Format(Localization.Get("BOY_HINT"), boyName));
        }
    }

    public void OnBuyHintBtn()
    {
        if(this.m_IsBuyhint)
        {
            return;
        }

        string boyName = string.Format(Localization.Get("BOY_HINT"), Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(this.m_BoyType));
        boyName = string.Format(Localization.Get("BUY_HINT_CONFIRM"), boyName);
        // Passes this object and the name "CheckBuy", matching the public method below, along with
        // the localized title, message and yes/no labels.
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, "CheckBuy", string.Empty, Localization.Get("COMMON_ALERT"), boyName,
            Localization.Get("COMMON_YES"), Localization.Get("COMMON_NO"));
    }

    public void CheckBuy()
    {
        // Price is read from character data on every call, so it matches the price shown in the
        // DontHave state.
        string convertedValue = Singleton<GameBase>.Instance.dataManager.characterData.GetBuyHintValue().ToString();


		if(Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue(convertedValue, true))
		{
            // Gold is subtracted by passing a signed string, e.g. a price of 100 becomes "-100".
            Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, string.Format("-{0}", convertedValue));
            OnBuyOk();
		}
    }

    //Have || NotHave
    private void SetHaveStateObj(bool _isHaveUnit)
    {
        // Deactivating every state object first leaves only the chosen one active afterwards.
        ResetObj();

        if(_isHaveUnit)
        {
            // haveStateObj is indexed by eHaveState, so element 0 is the owned view and element 1
            // the price view; the array needs at least two entries.
            this.haveStateObj[(int)eHaveState.Have].SetActive(true);
            this.haveStateLabel.text = Localization.Get("COMMON_HAVE_ITEM");
        }
        else
        {
            this.haveStateObj[(int)eHaveState.DontHave].SetActive(true);
            this.haveStateLabel.text = Singleton<GameBase>.Instance.dataManager.characterData.GetBuyHintValue().ToString();
        }
    }

    private void ResetObj()
    {
        for(int i = 0; i < this.haveStateObj.Length; i++)
        {
            this.haveStateObj[i].SetActive(false);
        }        
    }
}
