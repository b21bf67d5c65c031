/*
 * Keeps the two on/off toggle units for vibration in opposite states.
 */
using UnityEngine;

public class SettingToggleManager : MonoBehaviour
{
	private enum eToggleStateType
	{
		On,
		Off,
		MAXCOUNT,
		Undefine
	}

	public ToggleOnOffUnit[] toggleUnitArr;

	public void OnToggle()
	{
		// Flips both units, then saves the new state of the On unit, which sits at index 0 as
		// eToggleStateType orders it.
		for (int i = 0; i < toggleUnitArr.Length; i++)
			toggleUnitArr [i].SetToggleValueReverse ();

		// 진동 여부 플래그 저장
		Singleton<GameBase>.Instance.soundManager.SetVibrate (toggleUnitArr [(int)eToggleStateType.On].GetToggleValue ());
	}

	public void SetViberateValue(bool _isOn)
	{
		toggleUnitArr [(int)eToggleStateType.On].SetToggleValue (_isOn);
		toggleUnitArr [(int)eToggleStateType.Off].SetToggleValue (!_isOn);
	}
}
