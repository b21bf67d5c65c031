/*
 * Tab button of PackagePop that shows one of two objects for its selected and unselected states.
 */
using UnityEngine;

public class PKSelectTapUnit : MonoBehaviour
{
	private enum eActiveType{
		active = 0,
		deactive,
		MAXCOUNT,
		Undefine
	}

	
	public GameObject[] activeTypeObj;
	public PackagePop.eTapGroup tapType;
	public bool isStartPop = false;
	public void SetActiveState(bool _isActive)
	{
		// Index 0 holds the active look and index 1 the inactive one, so the array needs at least
		// two entries.
		activeTypeObj [(int)eActiveType.active].SetActive (_isActive);
		activeTypeObj [(int)eActiveType.deactive].SetActive (!_isActive);
	}
}
