/*
 * Shows one couple-look item for a boy and handles buying it, wearing it and taking it off.
 * SetCoupleLookUnit stores the boy, item index and price from the shop JSON. SetHaveStateUI then
 * derives the displayed state from saved data: whether the item is owned (HaveBoyLook key) and
 * whether it is worn (the saved couple-look boy and his saved look index). Clicking an owned item
 * toggles wearing. Clicking an unowned one opens a confirm popup that calls CheckBuyLookItem by
 * name, which deducts gold, saves ownership and puts the item on. Every unit listens to the
 * boy-look event and refreshes itself, so wearing one item updates the others.
 */
using UnityEngine;
using MelviRia;
using System;

public class DateCoupleLookUnit : MonoBehaviour {
	public UISprite iconSprite;
	public UILabel itemNameLabel;
	public UILabel haveStateLabel;

	public UISprite haveStateFrameSprite;
	public UISprite haveStateTagSprite;

	public GameObject selectUIGroup;
	public GameObject dontHaveUIGroup;

	public UILabel dontHaveDescLabel;

	/// <summary>
	/// Indexed by the eHaveSate values 0 to 2, so these arrays need at least three sprite names in
	/// that order: not owned, owned, worn.
	/// </summary>
	public string[] frameSpriteName;
	public string[] priceTagSpriteName;

	public BuyItemConfirmPop buyItemConfirmPop;

	/// <summary>
	/// Price kept as the text read from JSON; it is shown as-is and converted to an integer only
	/// when buying.
	/// </summary>
	string m_BuyValue;

	int m_ItemIndex;

	CommonDefine.eCharacterType m_BoyType;

	public ChangeLookPop changeLookPop;

	string adjustKey = string.Empty;

	/// <summary>
	/// Only the numeric values matter: they are used as indexes into frameSpriteName and
	/// priceTagSpriteName.
	/// </summary>
	enum eHaveSate {
		dontHave = 0,
		have = 1,
		Wear = 2,
		Undefine = 3
	}

	void OnEnable() {
		EventManager.EVENT_SELECT_BOY_LOOK += EventSelectLook;
	}

	void OnDisable() {
		EventManager.EVENT_SELECT_BOY_LOOK -= EventSelectLook;
	}

	public void SetCoupleLookUnit(CommonDefine.eCharacterType _boyType, MelviRia.JSONObject _shopInfoJson, int _itemIndex) {
		// Trim strips the double-quote characters that ToString leaves around a JSON string value.
		iconSprite.spriteName = _shopInfoJson["IconSpriteName"].ToString().Trim(new char[]{'"'});
		iconSprite.MakePixelPerfect();

		UnityEngine.Debug.Log(_shopInfoJson);

		m_BuyValue = _shopInfoJson["BuyValue"].ToString().Trim(new char[]{'"'});
		
		m_ItemIndex = _itemIndex;
		
		m_BoyType = _boyType;
		
		// Example: boy_1, item 0 gives the key ITEM_boy_1_CoupleLook_0.
		itemNameLabel.text = Localization.Get(string.Format("ITEM_{0}_CoupleLook_{1}", _boyType, _itemIndex));
		
		SetHaveStateUI();
	}

	void SetHaveStateUI() {
		// Ownership and wearing are re-read from saved data on every call instead of being cached
		// in the unit.
		dontHaveUIGroup.SetActive(!IsHaveItem());
		selectUIGroup.SetActive(IsWearItem());
		
		if(IsHaveItem()) {
			// An owned item that is not worn offers "put on" with the owned sprites; a worn one
			// offers "put off" with the worn sprites.
			haveStateLabel.text = !IsWearItem() ? Localization.Get("COMMON_PUT_ON") : Localization.Get("COMMON_PUT_OFF");
			haveStateFrameSprite.spriteName = !IsWearItem() ? frameSpriteName[(int)eHaveSate.have] : frameSpriteName[(int)eHaveSate.Wear];
			haveStateTagSprite.spriteName = !IsWearItem() ? priceTagSpriteName[(int)eHaveSate.have] : priceTagSpriteName[(int)eHaveSate.Wear];
		}
		else {
			// Mission titles are numbered from 1, so item index 0 shows the title under
			// SPECIAL_DATE_1.
			string missionTitleKey = Localization.Get(string.Format("SPECIAL_DATE_{0}", m_ItemIndex+1));
			dontHaveDescLabel.text = string.Format(Localization.Get("SPECIAL_DATE_ITEM_DESC"), missionTitleKey);
			haveStateLabel.text = m_BuyValue;
			haveStateFrameSprite.spriteName = frameSpriteName[(int)eHaveSate.dontHave];
			haveStateTagSprite.spriteName = priceTagSpriteName[(int)eHaveSate.dontHave];
		}
	}

	public void OnSelectUnit() {
		// Owned items toggle between worn and not worn; unowned items go to the purchase flow.
		if(IsHaveItem()) {
			Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle(CommonParticleManager.eCommonParticle.DateSceneChangeLook);
			DoWearItem(!IsWearItem());
		}
		else {
			OpenBuyItemConfirmPop();
		}
	}

	protected void OpenBuyItemConfirmPop() {
		buyItemConfirmPop.itemNameLabel.text = itemNameLabel.text;
		buyItemConfirmPop.sellPriceLabel.text = m_BuyValue;
		buyItemConfirmPop.iconSprite.spriteName = iconSprite.spriteName;
		buyItemConfirmPop.frameSprite.spriteName = haveStateFrameSprite.spriteName;
		buyItemConfirmPop.frameTagSprite.spriteName = haveStateTagSprite.spriteName;
		buyItemConfirmPop.originPriceLabel.text = string.Empty;
		// The popup gets this object and the method name as a string, so CheckBuyLookItem must
		// keep its exact name for the purchase to run.
		buyItemConfirmPop.sendMsgObject = this.gameObject;
		buyItemConfirmPop.sendMsgMethodName = "CheckBuyLookItem";
		
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce(buyItemConfirmPop, false);
	}

	void CheckBuyLookItem() {
		// If the goods manager reports the price as not payable, nothing further happens here.
		if(Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue(m_BuyValue)) {
			BuyLookItemOK();
		}
	}

	void SaveHaveState() {
		string saveKey = string.Format("HaveBoyLook_{0}_{1}_{2}", m_BoyType, CommonDefine.eBoyLookType.CoupleLook, m_ItemIndex);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(saveKey, "true");
	}

	void BuyLookItemOK() {
		// The price is negated to deduct it, e.g. "300" becomes -300, and Convert.ToInt32 throws
		// if the stored price is not numeric.
		int useGoodsValue = Convert.ToInt32(m_BuyValue) * -1;
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, useGoodsValue.ToString());
		
		// Ownership is saved before DoWearItem and SetHaveStateUI, so both already see the item as
		// owned.
		SaveHaveState();
		
		DoWearItem(true);
		SetHaveStateUI();
		
		CreateChangeLookPop();
		// A purchase adds one to both the boy-look and the girl-look special reward mission
		// counts.
		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.BoyLook, 1);
		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.GirlLook, 1);
	}

	void DoWearItem(bool _isPutOn) {
		// 기존의 착용한 옷이 없으면 벗는 것을 허가하지 않음
		if(Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy().Equals(CommonDefine.eCharacterType.Undefine)) {
			_isPutOn = true;
		}
		
		AudioController.Play("effect_changelook1");
		
		if(_isPutOn) {
			// 착용할 소년 저장
			EventManager.EVENT_SELECT_COUPLE_BOY(m_BoyType);
		
			// UI에 착용할 소년 알림
			EventManager.EVENT_SELECT_BOY_LOOK(m_BoyType, CommonDefine.eBoyLookType.CoupleLook, m_ItemIndex);
		
			PutOn();
		}
		else {
			PutOff();

			string prevLookTypeKey = string.Format("PrevLookType_{0}", m_BoyType);
			string prevLookIndexKey = string.Format("PrevLookDataIndex_{0}", m_BoyType);

			// Taking the item off falls back to the stored previous look, or DefaultLook with
			// index 0 when none was saved.
			string getPrevLookType = Singleton<GameBase>.Instance.dataManager.GetData(prevLookTypeKey, CommonDefine.eBoyLookType.DefaultLook.ToString());
			string getPrevLookIndex = Singleton<GameBase>.Instance.dataManager.GetData(prevLookIndexKey, "0");

			// Enum.Parse throws if the stored text is not a member name of eBoyLookType.
			CommonDefine.eBoyLookType prevLookType = (CommonDefine.eBoyLookType)System.Enum.Parse(typeof(CommonDefine.eBoyLookType), getPrevLookType);

			EventManager.EVENT_SELECT_BOY_LOOK(m_BoyType, prevLookType, Convert.ToInt32(getPrevLookIndex));
		}
		
		// 소년 룩 버튼 상태 갱신
		SetHaveStateUI();
	}

	void PutOn() {
		// The girl's current look is stored before the couple look replaces it, so PutOff's
		// SetGirlPrevLook can restore it.
		Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlPrevLookData();
		
		CommonDefine.eGirlCoupleLookType tmpGirlCoupleLook;

		// Example: boy_2 with item index 1 gives "boy_2_1", which must name a member of
		// eGirlCoupleLookType or Enum.Parse throws.
		string girlCoupleLookName = string.Format("{0}_{1}", m_BoyType, m_ItemIndex);
		tmpGirlCoupleLook = (CommonDefine.eGirlCoupleLookType)System.Enum.Parse(typeof(CommonDefine.eGirlCoupleLookType), girlCoupleLookName);
		Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlCoupleLook(tmpGirlCoupleLook);
		
		EventManager.EVENT_CHANGE_GIRL_POSE(CommonDefine.eGirlLookType.CoupleLook, CommonDefine.eCouplePoseType.NowPose);
	}

	void PutOff() {
		Singleton<GameBase>.Instance.dataManager.characterData.SetGirlPrevLook();
	}

	/// <summary>
	/// The event arguments are ignored; any boy-look change makes every enabled unit re-read its
	/// own state.
	/// </summary>
	void EventSelectLook(CommonDefine.eCharacterType _boyType, CommonDefine.eBoyLookType _lookType, int _index) {
		SetHaveStateUI();
	}

	void CreateChangeLookPop() {
		changeLookPop.itemName.text = itemNameLabel.text;
		changeLookPop.attractionLabel.text = string.Empty;
		changeLookPop.changeLookBoyType = m_BoyType;
		changeLookPop.twitterValue = 100;
		changeLookPop.showType = ChangeLookPop.eShowType.couple;
		AudioController.Play("effect_changelook1");
		
		Singleton<GameBase>.Instance.popupManager.AddPopup(changeLookPop, false);
	}

	bool IsHaveItem() {
		// Same key format that SaveHaveState writes, e.g. HaveBoyLook_boy_1_CoupleLook_0; a
		// missing key defaults to "false".
		string key = string.Format("HaveBoyLook_{0}_{1}_{2}", m_BoyType, CommonDefine.eBoyLookType.CoupleLook, m_ItemIndex);
		string getData = Singleton<GameBase>.Instance.dataManager.GetData(key, "false");
		
		// Convert.ToBoolean accepts "true" or "false" in any letter case and throws on other text.
		return Convert.ToBoolean(getData);
	}

	bool IsWearItem() {
		CommonDefine.eBoyLookType saveLookType = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedBoyLookType(m_BoyType);
		int saveLookIndex = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedBoyLookIndex(m_BoyType);
		
		// The item counts as worn only when this boy is the saved couple-look boy and his saved
		// look index equals this item's index.
		if(m_BoyType.Equals(Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy()) && saveLookIndex.Equals(m_ItemIndex)) {
			return true;
		}
		
		return false;
	}
}
