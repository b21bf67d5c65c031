/*
 * Tracks the selected date type and resets it. A reset is broadcast as Undefine on Start and
 * whenever a boy is selected. Because this component also listens to the date-type event,
 * m_SelectDateType follows every broadcast, including its own. OnSelectDateBtn skips a type that
 * is already selected.
 */
using UnityEngine;

public class DateSelectController : MonoBehaviour {

	[SerializeField] DateCoupleLookController coupleLookCtrl;

	CommonDefine.eDateType m_SelectDateType = CommonDefine.eDateType.Undefine;

	void Start() {
		InitObject();
	}

	public void OnEnable() {
		EventManager.EVENT_SELECT_DATE_BOY += EventSelectDateBoy;
		EventManager.EVENT_SELECT_DATE_TYPE += EventSelectDateType;
	}

	void OnDisable() {
		EventManager.EVENT_SELECT_DATE_BOY -= EventSelectDateBoy;
		EventManager.EVENT_SELECT_DATE_TYPE -= EventSelectDateType;
	}

	void EventSelectDateType(CommonDefine.eDateType _dateType) {
		m_SelectDateType = _dateType;
	}

	void EventSelectDateBoy(CommonDefine.eCharacterType _selectBoyType) {
		InitObject();
	}

	void InitObject() {
		EventManager.EVENT_SELECT_DATE_TYPE(CommonDefine.eDateType.Undefine);
	}

	public void OnSelectDateBtn(CommonDefine.eDateType _dateType) {
		if(m_SelectDateType.Equals(_dateType)) {
			return;
		}

		EventManager.EVENT_SELECT_DATE_TYPE(_dateType);
	}
}
