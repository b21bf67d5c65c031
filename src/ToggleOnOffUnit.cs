/*
 * One toggle: it holds a bool and shows selectObj only while that bool is true.
 */
using UnityEngine;

public class ToggleOnOffUnit : MonoBehaviour
{
	/// <summary>
	/// Starts false until SetToggleValue is called.
	/// </summary>
	private bool toggleValue;
	public GameObject selectObj;

	public void SetToggleValueReverse()
	{
		// On/Off 반대 대입.
		SetToggleValue (!toggleValue);
	}

	public void SetToggleValue(bool _value)
	{
		toggleValue = _value;
		selectObj.SetActive (toggleValue);
	}

	public bool GetToggleValue()
	{
		return toggleValue;
	}

}
