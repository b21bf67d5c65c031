/*
 * Builds one shop row of look items for a boy. The JSON path comes from the inspector-set
 * curBoyLookType, the boy type and the language. Each JSON entry becomes one ShopLookUnit with its
 * icon, a localized title and a price. Units share the caller's scroll view so that dragging them
 * scrolls the list.
 */
using UnityEngine;

public class ShopLookGroupUnit : MonoBehaviour
{
    private const string SHOP_INFO = "Shop_Info";
    private const string ICON_SPRITE_NAME = "IconSpriteName";
    private const string LOOK_BUY_VALUE = "BuyValue";
    private const string ADJUST_KEY = "AdjustKey";

    public ShopLookUnit shopLookUnit;
    public UIGrid lookUnitGrid;
    public GameObject unitRoot;
    public UIDragScrollView dragScrollView;

    public CommonDefine.eBoyLookType curBoyLookType;
    CommonDefine.eCharacterType m_CurBoyType = CommonDefine.eCharacterType.Undefine;

    public UISprite showCharacterSprite;

    public bool isUseCharacterImage = true;
    /// <summary>
    /// Used as a format string: {0} is replaced by the boy type's name to give the sprite name.
    /// </summary>
    public string showCharacterNameHeader = string.Empty; //!< string.Format("{0}", header); 이런식으로 캐릭터 타입을 넣기 위한 헤더값만 넣기

    public void InitBoyLookUnit(CommonDefine.eCharacterType _boyType, UIScrollView _scrollView)
    {
        // The scroll view and boy type are stored before CreateShopUnit, which passes
        // dragScrollView.scrollView to each unit and uses m_CurBoyType in the title keys.
        dragScrollView.scrollView = _scrollView;
        m_CurBoyType = _boyType;
        // Arguments 0 and 1 are both the look type, so look type L, boy B and language folder G
        // give JsonDatas/G/BoyL/L_B.
        string resourceFilePath = string.Format("JsonDatas/{3}/Boy{0}/{1}_{2}", curBoyLookType, curBoyLookType, _boyType.ToString(), Global_Base.GetLanguageFileString_B());
        MelviRia.JSONObject lookJson = Singleton<GameBase>.Instance.dataManager.GetJsonData(resourceFilePath);
        CreateShopUnit(lookJson);
        SetShowCharacter(_boyType);
    }

    void SetShowCharacter(CommonDefine.eCharacterType _boyType)
    {
        showCharacterSprite.gameObject.SetActive(isUseCharacterImage);
        if (isUseCharacterImage)
        {
            showCharacterSprite.spriteName = string.Format(showCharacterNameHeader, _boyType.ToString());
        }
    }

    void CreateShopUnit(MelviRia.JSONObject _lookJson)
    {
        int curBuyValue = 0;
        string shopUnitKey = "ITEM_{0}_{1}_{2}";

        for (int i = 0; i < _lookJson.Count; i++)
        {
            ShopLookUnit curUnit = Instantiate(shopLookUnit);
            curUnit.transform.parent = unitRoot.transform;
            curUnit.transform.localPosition = Vector3.zero;
            curUnit.transform.localScale = Vector3.one;
            string iconSpriteName = _lookJson[i][SHOP_INFO][ICON_SPRITE_NAME].ToString();
            // The title key is ITEM_boy_look_index, so the third entry for boy B and look L reads
            // ITEM_B_L_2 from Localization.
            string titleKey = string.Format(shopUnitKey, m_CurBoyType.ToString(), curBoyLookType.ToString(), i);
            string buyValue = _lookJson[i][SHOP_INFO][LOOK_BUY_VALUE].ToString().Trim(new char[1] { '"' });
            string adjustKey = string.Empty;
            // The price has its quotes trimmed: "300" gives 300, and an empty string gives 0; any
            // other non-numeric text makes Convert.ToInt32 throw.
            curBuyValue = !string.IsNullOrEmpty(buyValue) ? System.Convert.ToInt32(buyValue) : 0;
            curUnit.InitLookUnit(iconSpriteName, Localization.Get(titleKey), dragScrollView.scrollView, m_CurBoyType, curBoyLookType, i, curBuyValue, adjustKey);
        }
        lookUnitGrid.repositionNow = true;
    }
}
