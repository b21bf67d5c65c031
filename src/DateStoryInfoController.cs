/*
 * Builds the boy buttons for the date story screen and drives boy selection. InitObject creates
 * six buttons and selects the saved date boy, or defaultBoyType when none is saved. OnSelectBoyBtn
 * saves the choice and broadcasts the boy-selection event to listeners such as the date select and
 * character display components. It then has the couple-look controller load that boy's items.
 */
using UnityEngine;
using MelviRia;

public class DateStoryInfoController : MonoBehaviour {
	public DateCharacterInfo boyBtnUnit;
	
	public GameObject btnRoot;
	
	public UIGrid btnGrid;

	public CommonDefine.eCharacterType defaultBoyType;

	[SerializeField] DateTipBoxController tipBoxCtrl;

	CommonDefine.eCharacterType m_CurSelectBoyType;

	public string dateTitleName;

	public DateCoupleLookController coupleLookCtrl;

	public void InitObject() {
		int loopCount = 6;
		// Buttons are built for the enum values 0 to 5, cast directly from the loop index.
		for(int i=0; i<loopCount; ++i) {
			DateCharacterInfo boyBtn = Instantiate(boyBtnUnit) as DateCharacterInfo;
			boyBtn.gameObject.SetActive(true);
			boyBtn.SetBoyInfo((CommonDefine.eCharacterType)(i));
			boyBtn.transform.parent = btnRoot.transform;
			boyBtn.transform.localPosition = Vector3.zero;
			boyBtn.transform.localScale = Vector3.one;
		}
		
		btnGrid.repositionNow = true;

		CommonDefine.eCharacterType boyType = Singleton<GameBase>.Instance.dataManager.characterData.selectDateBoy;
		OnSelectBoyBtn(boyType.Equals(CommonDefine.eCharacterType.Undefine) ? defaultBoyType : boyType);
		
		// The tip box is told about the boy only when one was saved, not when the default is used.
		if(!boyType.Equals(CommonDefine.eCharacterType.Undefine)) {
			tipBoxCtrl.EventSelectDateBoy(boyType);
		}
	}

	void LoadStoryTitleData() {
		
	}

	public void OnSelectBoyBtn(CommonDefine.eCharacterType _selectBoyType) {
		Singleton<GameBase>.Instance.dataManager.characterData.selectDateBoy = _selectBoyType;
		
		m_CurSelectBoyType = _selectBoyType;

		// Listeners receive the event before the couple-look items are refilled below.
		EventManager.EVENT_SELECT_DATE_BOY(_selectBoyType);

		coupleLookCtrl.SelectDateBoy(_selectBoyType);
	}
}
