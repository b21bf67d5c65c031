/*
 * Shows a tab in its selected or unselected look by switching between two objects.
 */
using UnityEngine;

public class ChargeTapUnit : MonoBehaviour {
	
	
	/// <summary>
	/// Values index activeTypeObj; only active (0) and deactive (1) are read, so the array needs
	/// two entries.
	/// </summary>
	private enum eActiveType {
		active = 0,
		deactive,

		MAXCOUNT,
		Undefine = 3,
	}

	public GameObject[] activeTypeObj;
	public CommonDefine.eChargeType chargeType;
	public bool isUseCommonGroup;

	public void SetTapState (bool _isActive) {
		SetActiveState (_isActive);
	}

	private void SetActiveState (bool _isActive) {
		activeTypeObj[(int)eActiveType.active].SetActive(_isActive);
		activeTypeObj[(int)eActiveType.deactive].SetActive(!_isActive);
	}
}
