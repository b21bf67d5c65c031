/*
 * Runs one shop slot for a boy's spin-off item, which is either an accessory (its index is listed
 * in spinoffAccIndexArr) or a whole look. SetItem must run first to store the boy, index, price
 * and key. Whether the item is owned or worn is read from saved data keys each time it is needed.
 * Selecting an owned item switches wearing through EventManager. Selecting an affordable item that
 * is not owned opens BuyItemConfirmPop, whose OK calls BuyLookOK by SendMessage; that spends gold,
 * records ownership, wears the item and opens ChangeLookPop, whose close calls ShowStoryToast.
 */
using UnityEngine;

public class SpinOffItemUnit : MonoBehaviour 
{
	public GameObject wearGroupObj;

	public UILabel itemNameLabel;
	public UILabel itemPriceLabel;
	public UILabel itemWearStateLabel;
	public UISprite itemIconSprite;
	public GameObject[] haveStateGroup;

	public int[] spinoffAccIndexArr;
	
	private string m_AdjustKey = string.Empty;
	public BuyItemConfirmPop buyItemConfirmPop;
	int m_CurIndex = 0;
	string m_BuyValue = string.Empty;

	CommonDefine.eCharacterType m_CurBoyType;
	bool m_IsAccType;

	public void SetItem( CommonDefine.eCharacterType _boyType, int _itemIndex, string _iconSprite, string _buyValue, BoyObjectUnit _boyUnit, string _adjustKey )
	{
		m_CurIndex = _itemIndex;
		// Quote characters are stripped from the price and the icon name. m_BuyValue must then
		// parse as an integer in BuyLookOK; for example, 300 wrapped in quotes becomes 300.
		m_BuyValue = _buyValue.Trim( new char[]{'"'} );
		m_CurBoyType = _boyType;
		m_IsAccType = isAccIndex(_itemIndex);
		m_CurBoyUnit = _boyUnit;
		m_AdjustKey = _adjustKey;

		itemPriceLabel.text = _buyValue.Trim( new char[]{'"'} );
		itemIconSprite.spriteName = _iconSprite.Trim( new char[]{'"'} );
		itemIconSprite.MakePixelPerfect();

		// The name key uses a 1-based index, so item index 0 reads SPINOFF_ITEM_1.
		itemNameLabel.text = Localization.Get ( string.Format( "SPINOFF_ITEM_{0}", _itemIndex+1 ) ) ;

		SetHaveStateGroup();
	}

	public void OnSelectItem()
	{
		if ( IsHaveItem() )
		{
			Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle( CommonParticleManager.eCommonParticle.changeLook );
			AudioController.Play("effect_changelook1");

			// For an accessory that is not worn: if the boy's saved look type is in
			// canWearAccType, the accessory is simply put on. Otherwise the boy is first reset to
			// DefaultLook index 0, and if he is the current couple-look boy, the couple boy is
			// cleared.
			if (m_IsAccType)
			{
				if ( !IsWearItem() )
				{
					if (IsCanWearAccType(m_CurBoyType))
					{
						EventManager.EVENT_WEAR_SPINOFF_ACC( m_CurBoyType, true );						
					}
					else
					{
						EventManager.EVENT_SELECT_BOY_LOOK( m_CurBoyType, CommonDefine.eBoyLookType.DefaultLook, 0);
						EventManager.EVENT_WEAR_SPINOFF_ACC( m_CurBoyType, true );
						
						//if current girlBoy is couple with m_CurBoyType
						if (Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy().Equals(m_CurBoyType))
						{
							EventManager.EVENT_SELECT_COUPLE_BOY(CommonDefine.eCharacterType.Undefine);
						}
					}
				}
				else
				{
					// IsWearItem is true in this branch, so this passes false and takes the
					// accessory off.
					EventManager.EVENT_WEAR_SPINOFF_ACC( m_CurBoyType, !IsWearItem() );
				}
			}
			else
			{
				// For a look, this switches between this slot's spin-off look and DefaultLook
				// index 0.
				if ( !IsWearItem() )
				{
					EventManager.EVENT_SELECT_BOY_LOOK( m_CurBoyType, CommonDefine.eBoyLookType.SpinOffLook, m_CurIndex);
				}
				else
				{
					EventManager.EVENT_SELECT_BOY_LOOK( m_CurBoyType, CommonDefine.eBoyLookType.DefaultLook, 0);
				}
			}

			SetHaveStateGroup();
		}
		else
		{
			// An item that is not owned opens the buy popup only if IsCanBuyValue accepts the
			// price.
			if ( Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue(m_BuyValue, true, null ))
			{
				CreateBuyConfirmPop();
			}
		}

		// The cloud save runs on every select, whether the item is owned or not, including the
		// call from BuyLookOK.
		Singleton<GameBase>.Instance.dataManager.SaveCloud();
	}
	
	private void CreateBuyConfirmPop()
	{
		buyItemConfirmPop.itemNameLabel.text = itemNameLabel.text;
		buyItemConfirmPop.sellPriceLabel.text = m_BuyValue;

		buyItemConfirmPop.iconSprite.spriteName = itemIconSprite.spriteName;
		// Null text makes the popup hide its original-price label when it opens.
		buyItemConfirmPop.originPriceLabel.text = null;
		buyItemConfirmPop.sendMsgObject = gameObject;
		// BuyLookOK is private but can still be reached through SendMessage from the popup's OK.
		buyItemConfirmPop.sendMsgMethodName = "BuyLookOK";
		buyItemConfirmPop.adjustKey = m_AdjustKey;

		Singleton<GameBase>.Instance.popupManager.OpenPopupForce( buyItemConfirmPop, false );
	}

	private void BuyLookOK()
	{
		// The price is negated so SetGoodsValue spends gold; for example, 300 becomes -300.
		// Convert.ToInt32 throws if the price is not numeric.
		int buyValue = System.Convert.ToInt32(m_BuyValue) * -1;
		
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue( CommonDefine.eGoodsType.Gold, buyValue.ToString() );

		// An accessory raises EVENT_BUY_SPINOFF_ACC instead of writing a key here; a look writes
		// its HaveBoyLook key.
		if (m_IsAccType)
		{
			EventManager.EVENT_BUY_SPINOFF_ACC(m_CurBoyType);
		}
		else
		{
			SaveHaveState();
		}

		// For a look, SaveHaveState has just run, so IsHaveItem is true and OnSelectItem takes its
		// owned branch and wears the item.
		OnSelectItem();

		SetHaveStateGroup();

		// SpinOffStoryManager listens for this event and refreshes the story button at this index.
		EventManager.EVENT_BUY_BOY_LOOK( m_CurBoyType, CommonDefine.eBoyLookType.SpinOffLook, m_CurIndex );

		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount( CommonDefine.eSpecialRewardType.BoyLook, 1 );

		// Opens the result popup as a boy look, which grants 50 gold when shared.
		OpenChangeLookPop();
	}

	private void SaveHaveState()
	{
		// This key format matches the ones IsHaveItem and SpinOffStoryUnit read, for example
		// HaveBoyLook_<boy>_SpinOffLook_2.
		string datakey = string.Format( "HaveBoyLook_{0}_{1}_{2}", m_CurBoyType, CommonDefine.eBoyLookType.SpinOffLook, m_CurIndex );
		
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData( datakey, "true" );
	}

	public ChangeLookPop changeLookPop;
	public CommonDefine.eBoyLookType[] canWearAccType;

	private BoyObjectUnit m_CurBoyUnit;

	private void OpenChangeLookPop()
	{
		changeLookPop.itemName.text = itemNameLabel.text;
		changeLookPop.attractionLabel.text = string.Empty;
		changeLookPop.twitterValue = 50;
		changeLookPop.changeLookBoyType = m_CurBoyType;
		changeLookPop.showType = ChangeLookPop.eShowType.boy;

		changeLookPop.sendMsgObject = gameObject;
		changeLookPop.sendMsgMethodName = "ShowStoryToast";
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce( changeLookPop, false );
	}

	public void ShowStoryToast()
	{
		HisRoomSceneManager.Instance.ShowStoryOpenToast();
	}

	enum eHaveType{
		have,
		dontHave,
		Undefine,
	}

	bool IsWearItem()
	{
		bool isWear = false;

		if (m_IsAccType)
		{
			// An accessory's wear state is one saved boolean per boy, which defaults to false.
			isWear = GetBooleanBySaveData( string.Format( "WearSpinOffAcc_{0}", m_CurBoyType ), "false" );
		}
		else
		{
			CommonDefine.eBoyLookType lookType = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedBoyLookType(m_CurBoyType);
			int itemIndex = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedBoyLookIndex(m_CurBoyType);
			
			// A look counts as worn only when the saved type is SpinOffLook and the saved index
			// equals this slot's index.
			if (CommonDefine.eBoyLookType.SpinOffLook.Equals(lookType) && m_CurIndex.Equals(itemIndex))
			{
				isWear = true;
			}
			else
			{
				isWear = false;
			}
		}

		return isWear;
	}

	bool IsCanWearAccType (CommonDefine.eCharacterType _characterType)
	{
		bool result = false;
		
		string characterKey = string.Format("LookType_{0}", _characterType);
		// The saved look type defaults to DefaultLook. Enum.Parse throws if the stored text is not
		// an eBoyLookType name.
		string boyLookTypeStr = Singleton<GameBase>.Instance.dataManager.GetData( characterKey, CommonDefine.eBoyLookType.DefaultLook.ToString() );
		CommonDefine.eBoyLookType boyLookType = (CommonDefine.eBoyLookType)System.Enum.Parse(typeof(CommonDefine.eBoyLookType), boyLookTypeStr);
		
		// An accessory can go on only over a look listed in canWearAccType; if the array is empty,
		// it never can.
		for (int i = 0; i < canWearAccType.Length; i++)
		{
			if (boyLookType.Equals(canWearAccType[i]))
			{
				return true;
			}
		}
	
		return result;
	}

	bool IsHaveItem()
	{
		bool result = false;

		// Looks are owned per index but accessories per boy, so all accessory slots of one boy
		// share one key.
		string have_key = ( !m_IsAccType ) ? string.Format( "HaveBoyLook_{0}_{1}_{2}", m_CurBoyType, CommonDefine.eBoyLookType.SpinOffLook, m_CurIndex ) : string.Format( "HaveSpinOffAcc_{0}", m_CurBoyType );
		string isHave = Singleton<GameBase>.Instance.dataManager.GetData( have_key, "false" );
		// Convert.ToBoolean accepts only "true" or "false" text (case-insensitive) and throws on
		// anything else.
		result = System.Convert.ToBoolean( isHave );
		
		return result;
	}

	bool GetBooleanBySaveData( string _key, string _saveDefault )
	{
		string dataString = Singleton<GameBase>.Instance.dataManager.GetData( _key, _saveDefault );
		return System.Convert.ToBoolean( dataString );
	}

	void SetHaveStateGroup()
	{
		// Index 0 of haveStateGroup is the owned group and index 1 is the not-owned group.
		haveStateGroup[ (int)eHaveType.have ].SetActive( IsHaveItem() );
		haveStateGroup[ (int)eHaveType.dontHave ].SetActive( !IsHaveItem() );
		
		if ( IsHaveItem() )
		{
			SetHaveGroup();
		}
	}

	void EventBuySpinOffAcc(CommonDefine.eCharacterType _characterType)
	{
		EventManager.EVENT_WEAR_SPINOFF_ACC( _characterType, true );
	}

	void SetHaveGroup()
	{
		// When the item is worn, the label reads COMMON_PUT_OFF, because selecting it would take
		// the item off.
		wearGroupObj.SetActive( IsWearItem() );

		if ( IsWearItem() )
		{
			itemWearStateLabel.text = Localization.Get( "COMMON_PUT_OFF" );
		}
		else
		{
			itemWearStateLabel.text = Localization.Get( "COMMON_PUT_ON" );
		}
	}

	bool isAccIndex(int _itemIndex)
	{
		for (int i = 0; i < spinoffAccIndexArr.Length; i++)
		{
			if (spinoffAccIndexArr[i].Equals(_itemIndex))
			{
				return true;
			}
		}
		
		return false;
	}
}
