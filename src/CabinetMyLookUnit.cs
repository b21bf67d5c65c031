/*
 * Shows one girl look item (a single part or a whole set) in the cabinet list, with its name,
 * icon, price, attraction value and owned or worn state, and handles a tap on it. InitUnitObject
 * fills the unit from the item's JSON and records its look type and part. SetStateUIAndIsHaveItem
 * then reads character data to choose frame sprites and tag text. It runs again on enable and on
 * every EVENT_SELECT_MY_LOOK_ITEM broadcast, so all enabled units refresh when any item is worn. A
 * tap either wears an owned item, shows a coupon notice, opens the package screen, refuses a
 * partly owned set, or opens BuyItemConfirmPop with CheckBuyLookItem as its callback name.
 */
using UnityEngine;
using MelviRia;

public class CabinetMyLookUnit : MonoBehaviour 
{
	/// <summary>
	/// Keys into the item info JSON. Each value is read with ToString and then stripped of
	/// surrounding double quotes.
	/// </summary>
	private const string ORIGIN_PRICE = "OriginPrice";
	private const string SELL_PRICE = "SellPrice";
	private const string ATTRACTION_VALUE = "AttractionValue";
	/// <summary>
	/// Formatted with the part's enum name and the look type's integer value; for example, part Set
	/// with look type 3 gives "g_Set_3s".
	/// </summary>
	private const string ICON_FILE_HEADER = "g_{0}_{1}s";
    /// <summary>
    /// Frame sprite for an owned single part; the next one is for an unowned part, and SET_SPRITE
    /// is for every set unit, owned or not.
    /// </summary>
    private const string HAVE_UNIT_SPRITE = "shop_box2_2";
    private const string DONTHAVE_UNIT_SPRITE = "shop_box2_1";
	private const string SET_SPRITE = "shop_box2_3";
    /// <summary>
    /// Price tag sprites that pair with the three frame sprites above.
    /// </summary>
    private const string HAVE_UNIT_TAG_SPRITE = "shop_pricetag1_2";
    private const string DONTHAVE_UNIT_TAG_SPRITE = "shop_pricetag1_1";
    private const string SET_TAG_SPRITE = "shop_pricetag1_3";

	private const string ADJUST_KEY = "AdjustKey";

	/// <summary>
	/// Indexed by eColor, so it needs at least two entries: index 0 colors set item names and index
	/// 1 colors single part names.
	/// </summary>
	public Color[] colorArr;

	private enum eColor
	{
		SetItemName = 0,
		NormalItemName = 1,
		Undefine = 2
	}

	public UILabel itemNameLabel;
	public UILabel sellPriceLabel;
	public UISprite iconSprite;
	public GameObject devideLine;
	[HideInInspector]
	public CommonDefine.eGirlNormalLookType thisLookType;
	[HideInInspector]
	public CommonDefine.eNormalLookParts thisLookPart;
	public UIDragScrollView dragScrollView;

    public UISprite frameSprite;
    public UISprite frameTagSprite;
    
	public BuyItemConfirmPop buyItemConfirmPop;

    public GameObject wearStateFrameObj;

    public GameObject moneyUIObj;
    public UILabel originPriceLabel;
    public UILabel attractionLabel;

    public ChangeLookPop changeLookPopObj;


	/// <summary>
	/// Raw attraction text from the JSON; CheckBuyLookItem converts it with Convert.ToSingle, so it
	/// must be numeric text.
	/// </summary>
	private string m_AttractionValue = "0";
	private string m_OriginPrice = string.Empty;
	/// <summary>
	/// Converted with Convert.ToInt32 at purchase, so it must hold integer text.
	/// </summary>
	private string m_ThisItemPrice = "0";

	//쿠폰 아이템. 따로 구매 불가 아이템으로 처리하기 위함.
	private bool isCouponItem = false;
    /// <summary>
    /// Set in the same way from packLookType; when true and the item is not owned, a tap opens the
    /// package screen instead of buying.
    /// </summary>
    private bool isPackItem = false;
    public CommonDefine.eGirlNormalLookType[] couponLookType;
    public CommonDefine.eGirlNormalLookType[] packLookType;

	private string adjustKey;

    /// <summary>
    /// Subscribes before refreshing so this unit follows later selection broadcasts; OnDisable
    /// removes the handler so inactive units ignore them.
    /// </summary>
    void OnEnable() 
	{
        EventManager.EVENT_SELECT_MY_LOOK_ITEM += EventSelectMyLookItem;
        CheckSetItem();
   	}

	void OnDisable()
	{
        EventManager.EVENT_SELECT_MY_LOOK_ITEM -= EventSelectMyLookItem;
    }

    /// <summary>
    /// The owned flag returned by the refresh is discarded here; only the UI update matters on
    /// enable.
    /// </summary>
    void CheckSetItem()
    {
        SetStateUIAndIsHaveItem();
    }

	public void InitUnitObject(JSONObject _itemInfoJson, CommonDefine.eGirlNormalLookType _lookType, CommonDefine.eNormalLookParts _lookPartType, UIScrollView _scrollView)
	{
		thisLookType = _lookType;
		thisLookPart = _lookPartType;

		// Lets dragging this unit scroll the list that contains it.
		dragScrollView.scrollView = _scrollView;

		string tempString = "ITEM_{0}_{1}";
        // Builds a key such as "ITEM_<lookType>_<part>" from the two enum names.
        itemNameLabel.text = Localization.Get(string.Format(tempString, _lookType.ToString(), _lookPartType));
		
		// Stripping the quotes turns a JSON string such as "\"500\"" into 500; an empty value
		// hides the origin price label on the next line.
		m_OriginPrice = _itemInfoJson[ORIGIN_PRICE].ToString().Trim(new char[]{'"'});
		m_AttractionValue = _itemInfoJson[ATTRACTION_VALUE].ToString().Trim(new char[]{'"'});
		originPriceLabel.transform.gameObject.SetActive(!string.IsNullOrEmpty(m_OriginPrice));
		attractionLabel.text = m_AttractionValue;

		isCouponItem = GetIsCouponItem(_lookType);
        isPackItem = GetIsPackItem(_lookType);

		if(!string.IsNullOrEmpty(m_OriginPrice))
		{
			originPriceLabel.text = m_OriginPrice;
		}
		
		string sellPriceValue = _itemInfoJson[SELL_PRICE].ToString().Trim(new char[]{'"'});
		// The money group appears only when there is a sell price, but the SetStateUI calls below
		// can hide it again.
		moneyUIObj.SetActive(!string.IsNullOrEmpty(sellPriceValue));

		CabinetMyLookUnit.eColor colorType 
			= _lookPartType.Equals(CommonDefine.eNormalLookParts.Set) ? CabinetMyLookUnit.eColor.SetItemName : CabinetMyLookUnit.eColor.NormalItemName;

		// A set uses color index 0 and a single part uses index 1.
		itemNameLabel.color = colorArr[(int)colorType];

		// When the item is not owned, the unit shows its price state with the money group visible.
		// The price string is passed as tag text, and SetStateUI runs it through Localization.Get.
		if(SetStateUIAndIsHaveItem() == false)
		{
			if(thisLookPart.Equals(CommonDefine.eNormalLookParts.Set))
			{
                SetStateUI(false, SET_SPRITE, SET_TAG_SPRITE, _itemInfoJson[SELL_PRICE].ToString().Trim(new char[]{'"'}), true);
			}
			else
			{
                SetStateUI(false, DONTHAVE_UNIT_SPRITE, DONTHAVE_UNIT_TAG_SPRITE, _itemInfoJson[SELL_PRICE].ToString().Trim(new char[]{'"'}), true);
			}
		}

        m_ThisItemPrice = _itemInfoJson[SELL_PRICE].ToString().Trim(new char[]{'"'});

		// The icon name depends on both the part and the look type, and MakePixelPerfect resizes
		// the sprite to its native size.
		iconSprite.spriteName = string.Format(ICON_FILE_HEADER, _lookPartType.ToString(), (int)_lookType);
		iconSprite.MakePixelPerfect();

		// The divider line is shown only on set units.
		devideLine.SetActive(_lookPartType.Equals(CommonDefine.eNormalLookParts.Set));
	}


	/*******************************
	 * 쿠폰 아이템 체크 : 쿠폰보기 버튼 타입 아이템
	 ******************************/
	bool GetIsCouponItem(CommonDefine.eGirlNormalLookType _lookType)
	{
		for(int i = 0; i < couponLookType.Length; i++)
		{
			if(couponLookType[i].Equals(_lookType))
			{
				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// Same scan over packLookType.
    /// </summary>
    bool GetIsPackItem(CommonDefine.eGirlNormalLookType _lookType)
    {
        for(int i = 0; i < packLookType.Length; i++)
        {
            if(packLookType[i].Equals(_lookType))
            {
                return true;
            }
        }
        
        return false;
    }
	/******************************
	 * 쿠폰 아이템 체크 끝.
	 ******************************/

      
    /*****************************
	 * 코디 관련
	 *****************************/
    private bool SetStateUIAndIsHaveItem()
    {
        wearStateFrameObj.SetActive(false);
        bool isHaveItem = false;

        if(thisLookPart.Equals(CommonDefine.eNormalLookParts.Set))
        {
            frameSprite.spriteName = SET_SPRITE;
            frameTagSprite.spriteName = SET_TAG_SPRITE;
            
            if(Singleton<GameBase>.Instance.dataManager.characterData.IsHaveAllPartItems(thisLookType))
            {
                if(!Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy().Equals(CommonDefine.eCharacterType.Undefine))
                {
                    //커플룩이 벗기일때 : 입히기로 표기
                    SetStateUI(false, SET_SPRITE, SET_TAG_SPRITE, "COMMON_PUT_ON");
                }
                else if(Singleton<GameBase>.Instance.dataManager.characterData.IsWearAllSameType(thisLookType))
                {
                    //세트 아이템이고 소녀가 입은 의상중에 소녀볕, 커플 소녀볕으로 존재함으로 소녀볕만 체크하면 됨.
                    SetStateUI(true, SET_SPRITE, SET_TAG_SPRITE, "COMMON_PUT_OFF");
                }
                else
                {
                    SetStateUI(false, SET_SPRITE, SET_TAG_SPRITE, "COMMON_PUT_ON");
                }

                isHaveItem = true;
            }
            else if(IsAlreadyHavePart())
            {
                // isHaveItem stays false in this case, even though the tag now reads "cannot buy".
                SetStateUI(false, SET_SPRITE, SET_TAG_SPRITE, "COMMON_CANNOT_BUY");
            }
			else
			{
				//세트 아이템이고 하나의 아이템도 없을때!
                isHaveItem = false;
			}
        }
        else
        {
            if(Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlLookItem(thisLookType, thisLookPart))
            {
                if(!Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy().Equals(CommonDefine.eCharacterType.Undefine))
                {
                    //커플룩이 벗기일때 : 입히기로 표기
                    SetStateUI(false, HAVE_UNIT_SPRITE, HAVE_UNIT_TAG_SPRITE, "COMMON_PUT_ON");
                }
                else if(Singleton<GameBase>.Instance.dataManager.characterData.IsGirlWearLook(thisLookType, thisLookPart))
                {
                    //소모품이고 소녀가 입은 의상일때
                    SetStateUI(true, HAVE_UNIT_SPRITE, HAVE_UNIT_TAG_SPRITE, "COMMON_PUT_OFF");
                }
                else
                {
                    //소모품이고 소녀가 입은 의상이 아닐때
                    SetStateUI(false, HAVE_UNIT_SPRITE, HAVE_UNIT_TAG_SPRITE, "COMMON_PUT_ON");
                }

                isHaveItem = true;
            }
            else
            {
                //소모품인데 하나의 아이템도 가지고 있지 않을때.
                isHaveItem = false;
            }
        }

        return isHaveItem;
    }

	/// <summary>
	/// Checks part enum values 1 to 4 of this look type one at a time and returns true on the first
	/// one the girl owns.
	/// </summary>
	bool IsAlreadyHavePart()
    {
        for(int i = 1; i < 5; i++)
        {
            if(Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlNormalItem(thisLookType, (CommonDefine.eNormalLookParts)i))
            {
                return true;
            }
        }

        return false; 
    }

    /// <summary>
    /// The money group is hidden unless it is asked for. Afterwards, an unowned coupon or pack item
    /// always hides the money group and replaces the tag with COUPON_ITEM or PACK_ITEM, overriding
    /// any price text.
    /// </summary>
    void SetStateUI(bool _isWear, string _frameSprite, string _frameTagSprite, string _tagText, bool _isShowMoneyGroup = false)
    {
        moneyUIObj.SetActive(_isShowMoneyGroup);
        wearStateFrameObj.SetActive(_isWear);
        frameSprite.spriteName = _frameSprite;
        frameTagSprite.spriteName = _frameTagSprite;

        //해당 글자처리
        sellPriceLabel.text = Localization.Get(_tagText);

        if(!Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlLookItem(thisLookType, thisLookPart))
        {
            if(isCouponItem)
            {
                moneyUIObj.SetActive(false);
                sellPriceLabel.text = Localization.Get("COUPON_ITEM");
            }
            else if(isPackItem)
            {
                moneyUIObj.SetActive(false);
                sellPriceLabel.text = Localization.Get("PACK_ITEM");
            }
        }
    }

    /*****************************
     * 코디 버튼
	 *****************************/
    public void OnSelectItem()
    {
        if(!Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlLookItem(thisLookType, thisLookPart))
		{
			if(isCouponItem)
			{
                if(SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.isUseBecomeAd() == true)
                {
                    Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty,
                                                            Localization.Get("COMMON_ALERT"),
                                                            Localization.Get("COUPON_ITEM_POP"),
                                                            Localization.Get("COMMON_OK"), 
                                                            string.Empty, false, false);
                }
                else
                {
                    Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty,
                                                            Localization.Get("COMMON_ALERT"),
                                                            Localization.Get("COUPON_ITEM_POP"),
                                                            Localization.Get("COMMON_OK"), 
                                                            string.Empty, false, false);
                }

				// A coupon item only shows the notice and never reaches the purchase flow.
				return;
            }
            else if(isPackItem)
            {
                WaitRoomSceneManager.Instance.OnPackageBtn();
                return;
            }

			if(thisLookPart.Equals(CommonDefine.eNormalLookParts.Set))
			{
				if(Singleton<GameBase>.Instance.dataManager.characterData.IsHaveAllPartItems(thisLookType))
				{
					//두벌의상을 다 가지고 있으면 옷을 갈아입혀준다.
					Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlCoupleLook(CommonDefine.eGirlCoupleLookType.Undefine);
					SelectItem();
				}
				else if(IsAlreadyHavePart())
				{
					//세트에서 한벌이라도 구매했던 의상이 있을 경우 구매 불가능. (상의, 하의, 악세중 1개만 가지고 있거나 두개 가지고 있는 경우).

                    Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty,
                                                            Localization.Get("COMMON_ALERT"),
                                                            Localization.Get("CANNOT_BUY_DESC"),
                                                            Localization.Get("COMMON_OK"), 
                                                            string.Empty, false, false);
				}
				else
				{
					OpenBuyItemConfirmPop();
				}
				//여러벌의상이면서 한벌이라고 가지고 있을 경우 구매가 불가능하다
			}
			else
			{
				OpenBuyItemConfirmPop();
			}
		}
		else
		{
			// Resets the couple look first, so that after the broadcast in SelectItem the refresh
			// in SetStateUIAndIsHaveItem skips the couple-look case and reports the worn state.
			Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlCoupleLook(CommonDefine.eGirlCoupleLookType.Undefine);
            AudioController.Play("effect_changelook1");
            Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle(CommonParticleManager.eCommonParticle.changeLook);

            Singleton<GameBase>.Instance.dataManager.SaveCloud();
			SelectItem();
        }
    }

	/// <summary>
	/// Copies what the unit currently displays into the confirm popup, then registers this
	/// GameObject and the method name "CheckBuyLookItem". Renaming that method would break the
	/// link, because it is referenced only by this string.
	/// </summary>
	void OpenBuyItemConfirmPop()
	{
		buyItemConfirmPop.itemNameLabel.text = itemNameLabel.text;
		buyItemConfirmPop.sellPriceLabel.text = sellPriceLabel.text;
		buyItemConfirmPop.iconSprite.spriteName = iconSprite.spriteName;
		buyItemConfirmPop.frameSprite.spriteName = frameSprite.spriteName;
		buyItemConfirmPop.frameTagSprite.spriteName = frameTagSprite.spriteName;
		buyItemConfirmPop.originPriceLabel.text = m_OriginPrice;
		buyItemConfirmPop.sendMsgObject = gameObject;
		buyItemConfirmPop.sendMsgMethodName = "CheckBuyLookItem";
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(buyItemConfirmPop, false);
	}

	/// <summary>
	/// Runs only if IsCanBuyValue accepts the price. The price is sent as a negative gold change;
	/// for example, a price of "300" is sent as "-300". The method then wears the item, adds the
	/// attraction value, stores the item count, queues the change popup and saves to the cloud.
	/// </summary>
	void CheckBuyLookItem()
	{
		if(Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue(m_ThisItemPrice, true, null))
		{
			int sellPriceInt = System.Convert.ToInt32(m_ThisItemPrice) * -1;
			Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, sellPriceInt.ToString());
			
			SelectItem();

			Singleton<GameBase>.Instance.dataManager.characterData.SetGirlAttractionValue(System.Convert.ToSingle(m_AttractionValue), true);
			SaveGirlHaveItemCount();

			CreateChangeLookPop();

            Singleton<GameBase>.Instance.dataManager.SaveCloud();
		}
	}

	/**************************************
	 * 여자 소유 아이템 카운트 저장.
	 *************************************/
	void SaveGirlHaveItemCount()
	{
		// A single part adds 1 to the girl's item count, and a set adds 4.
		int itemCount = 1;

		if(thisLookPart.Equals(CommonDefine.eNormalLookParts.Set))
		{
			itemCount = 4;
		}

		Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlItemCount(itemCount);
	}

	/// <summary>
	/// Plays the cabinet change tween, then broadcasts the worn item to every subscribed unit. When
	/// a single part completes every part of its look type, a second broadcast for the set part
	/// lets the set unit show as worn.
	/// </summary>
	public void SelectItem()
	{
        WaitRoomSceneManager.Instance.outSideContents.ShowClothCabinet();

        EventManager.EVENT_SELECT_MY_LOOK_ITEM(thisLookType, thisLookPart, true);

		if(!thisLookPart.Equals(CommonDefine.eNormalLookParts.Set))
		{
			//소모품 장착했을때에 한해 세트아이템에 대한 선택이 필요하다
			if (Singleton<GameBase>.Instance.dataManager.characterData.IsWearAllSameType(thisLookType))
                //Also Wear All Same Type로도 해당 의상의 모든 종류가 장착 확인 가능함
			{
				EventManager.EVENT_SELECT_MY_LOOK_ITEM(thisLookType, CommonDefine.eNormalLookParts.Set, false);
			}
		}
	}

    //이벤트 콜
    void ChangeLookEffect()
    {
        AudioController.Play("effect_changelook1");
    }

	void CreateChangeLookPop()
	{
		changeLookPopObj.itemName.text = itemNameLabel.text;
		changeLookPopObj.attractionLabel.text = string.Format(Localization.Get("ATTRACTION_ALERT"), attractionLabel.text);
		// A set gives a value of 100 and a single part gives 50.
		changeLookPopObj.twitterValue = thisLookPart.Equals(CommonDefine.eNormalLookParts.Set) ? 100 : 50;
		changeLookPopObj.showType = ChangeLookPop.eShowType.girl;
		Singleton<GameBase>.Instance.popupManager.AddForcePopup(changeLookPopObj, false);
	}

	/// <summary>
	/// Ignores the event's arguments and refreshes this unit from character data.
	/// </summary>
	void EventSelectMyLookItem(CommonDefine.eGirlNormalLookType _lookType, CommonDefine.eNormalLookParts _lookPart, bool _isUseEventCall)
	{
        SetStateUIAndIsHaveItem();
	}
}
