/*
 * Shop row for one boy's special look that is toggled on and off by tapping. SetItemMenually
 * chooses between taking off, putting on, buying with gold or sending the player to the gotya
 * page. DoWearItem and BuyLookItemOK broadcast EVENT_SELECT_BOY_LOOK, and EventSelectBoyLook makes
 * the other rows of the same character redraw. SetSpecialStateUI maps ownership and wear state to
 * the label and frame.
 */
using UnityEngine;

public class SpecialLookShopUnit : ShopLookUnit {
	#region DefineEnum
	#endregion

	#region Delegate
	#endregion

	#region EventAction

	#endregion

	#region Constance
	#endregion
	
	#region Serialize Field
	#endregion
	
	#region Field
	#endregion

	#region Function

	protected override void OnUnitEnable () {
		base.OnUnitEnable ();
		bool isHave = GameBase.Instance.dataManager.characterData.IsHaveBoySpecialLook(this.m_CharacterType, this.m_LookDataIndex);
	}
	
	/// <summary>
	/// Reacts only to selections for this unit's character and skips its own index, so when one
	/// look is worn the other rows of that character redraw their state.
	/// </summary>
	protected override void EventSelectBoyLook(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _lookIndex) {
		if (_characterType == this.m_CharacterType) {
			bool isHave = GameBase.Instance.dataManager.characterData.IsHaveBoySpecialLook(m_CharacterType, m_LookDataIndex);
			if (!this.m_LookDataIndex.Equals(_lookIndex)) {
				this.SetStateUI(IsWearItem (m_CharacterType, m_BoyLookType, m_LookDataIndex), isHave);
			}
		}
	}

	protected override void BuyLookItemOK () {
		base.BuyLookItemOK();

		// After the base purchase, broadcasts the selection so sibling rows of this character
		// refresh.
		EventManager.EVENT_SELECT_BOY_LOOK(this.m_CharacterType, this.m_BoyLookType, this.m_LookDataIndex);
	}

	protected override void SetStateUIMenually() {
		base.SetStateUIMenually ();
		bool isHave = GameBase.Instance.dataManager.characterData.IsHaveBoySpecialLook(m_CharacterType, m_LookDataIndex);
		if (!isHave) {
			this.stateLabel.text = Localization.Get("COMMON_GOTYA_ITEM");
			this.SetFrameSprite(eCurConsumeType.Sell);
		}
		else {
			SetSpecialStateUI (IsWearItem (m_CharacterType, m_BoyLookType, m_LookDataIndex));
		}
	}

	/// <summary>
	/// An unowned look shows the gotya label with the Sell frame; an owned one shows put off when
	/// worn and put on otherwise, both with the Wear frame.
	/// </summary>
	private void SetSpecialStateUI (bool _isPutOn){
		bool isHave = GameBase.Instance.dataManager.characterData.IsHaveBoySpecialLook(m_CharacterType, m_LookDataIndex);
		if (!isHave) {
			this.stateLabel.text = Localization.Get("COMMON_GOTYA_ITEM");
			this.SetFrameSprite(eCurConsumeType.Sell);
		}
		else {
			if (_isPutOn) {
				this.stateLabel.text = Localization.Get("COMMON_PUT_OFF");
				this.SetFrameSprite(eCurConsumeType.Wear);
			}
			else {
				this.stateLabel.text = Localization.Get("COMMON_PUT_ON");
				this.SetFrameSprite(eCurConsumeType.Wear);
			}
		}
	}

	protected override void SetItemMenually(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _lookIndex) {
		base.SetItemMenually (_characterType, _boyLookType, _lookIndex);
		bool isHave = GameBase.Instance.dataManager.characterData.IsHaveBoySpecialLook(m_CharacterType, m_LookDataIndex);
		//만약 그 아이템을 빼는 거라면?
		bool isPutOn = IsWearItem (m_CharacterType, m_BoyLookType, m_LookDataIndex);
		// The selection mark and label show the state after this tap: a worn item turns off and an
		// unworn one turns on.
		this.selectObj.SetActive(!isPutOn);
		SetSpecialStateUI (!isPutOn);
		if (isPutOn) {
			DoWearItem(false);
			ChangeLookParticle();
			WaitRoomSceneManager.Instance.outSideContents.ShowClothCabinet();
		}
		else if (isHave) {
			DoWearItem(true);

			// The key joins the character number, look type name and index, for example character
			// 1, index 4 gives "1_<type name>_4"; once saved, ChangeLookPop is not shown again for
			// that look.
			string strKey = string.Format("{0}_{1}_{2}", (int)_characterType, _boyLookType, _lookIndex);
			if (!GameBase.Instance.dataManager.characterData.IsWearSpecialLook(strKey)) {
				this.changeLookPop.itemName.text = this.lookNameLabel.text;
				this.changeLookPop.twitterValue = 50;
				this.changeLookPop.attractionLabel.text = string.Empty;
				this.changeLookPop.changeLookBoyType = this.m_CharacterType;
				this.changeLookPop.showType = ChangeLookPop.eShowType.specialLookBoy;
				GameBase.Instance.popupManager.OpenPopupForce(this.changeLookPop, false);
				GameBase.Instance.dataManager.characterData.SaveWearSpecialLook(strKey);
			}
			ChangeLookParticle();
			WaitRoomSceneManager.Instance.outSideContents.ShowClothCabinet();
		}
		else if (this.curBuyType.Equals(eItemBuyType.gold)) {
			OpenBuyItemConfirmPop();
		}
		else{ 
			this.selectObj.SetActive(false);
			GameBase.Instance.popupManager.CreateCommonPopup(this.gameObject, "OnGoToGoGotyaPage", string.Empty,
	                                                 		Localization.Get("COMMON_ALERT"), Localization.Get ("GO_TO_GOTYA"), Localization.Get("COMMON_OK"), Localization.Get("COMMON_CANCEL"), false, false);
		}
	}

	protected override void DoWearItem(bool _isPutOn) {
		base.DoWearItem(_isPutOn);
		// Putting on saves the owned state and announces this look; taking off announces
		// DefaultLook index 0 so listeners switch the character back.
		if (_isPutOn) {
			this.SaveHaveState();
			EventManager.EVENT_SELECT_BOY_LOOK(this.m_CharacterType, this.m_BoyLookType, this.m_LookDataIndex);
		}
		else {
			EventManager.EVENT_SELECT_BOY_LOOK(this.m_CharacterType, CommonDefine.eBoyLookType.DefaultLook, 0);
		}
	}
	#endregion
}
