using UnityEngine;

/// <summary>
/// Highlights the button for one date type when the date-type event names it and hides the
/// highlight otherwise. m_IsSelectBtn stops a repeated event for the same type from restarting the
/// tween.
/// </summary>
public class DateSelectUnit : MonoBehaviour {
	public CommonDefine.eDateType thisDateType;

	public GameObject selectObject;

	public UITweener selectTweenAni;

	bool m_IsSelectBtn = false;

	void OnEnable () {
		EventManager.EVENT_SELECT_DATE_TYPE += EventSelectDateType;
	}

	void OnDisable () {
		EventManager.EVENT_SELECT_DATE_TYPE -= EventSelectDateType;
	}

	void EventSelectDateType(CommonDefine.eDateType _selectDateType) {
		// Units without a selection object ignore the event.
		if(selectObject == null) {
			return;
		}

		if(_selectDateType.Equals(thisDateType)) {
			if(m_IsSelectBtn) {
				return;
			}

			selectObject.SetActive(true);
			selectTweenAni.enabled = true;
			// Resetting before PlayForward makes the tween start from its first frame each time
			// the unit becomes selected.
			selectTweenAni.ResetToBeginning();
			selectTweenAni.PlayForward();
			m_IsSelectBtn = true;
		}
		else {
			selectObject.SetActive(false);
			m_IsSelectBtn = false;
		}
	}
}
