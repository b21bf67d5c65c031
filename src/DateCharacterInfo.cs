/*
 * Shows one date character's name on every label in nameLabelArr and, while enabled, listens for
 * the date-boy selection event to switch its on or off button. SetBoyInfo has to run first so that
 * boyType is set before any selection is compared against it.
 */
using UnityEngine;

public class DateCharacterInfo : MonoBehaviour
{
	private enum eBtnType
	{
		On = 0,
		Off = 1,
		Undefine = 2
	}

	public GameObject[] btnArr;
	public UILabel[] nameLabelArr;
	
	[HideInInspector]
	public CommonDefine.eCharacterType boyType;
	
#region EVENT FUNC
	private void OnEnable ()
	{
		EventManager.EVENT_SELECT_DATE_BOY += EventSelectDateBoy;
	}
	
	private void OnDisable ()
	{
		EventManager.EVENT_SELECT_DATE_BOY -= EventSelectDateBoy;
	}
	
#endregion	

#region PUBLIC FUNC
	//Boy정보 셋팅
	public void SetBoyInfo(CommonDefine.eCharacterType _boyType)
	{
		boyType = _boyType;
		
		Debug.Log("DateBoyType : " + _boyType);
		
		for(int i = 0; i < nameLabelArr.Length; i++) 
		{
			nameLabelArr[i].text = GameBase.Instance.dataManager.characterData.GetBoyName(_boyType);
		}
	}
	
	public void EventSelectDateBoy(CommonDefine.eCharacterType _boyType)
	{
		ResetBtn();
		
		// btnArr is indexed by eBtnType, so element 0 shows when this card's boy is the one
		// selected and element 1 shows otherwise.
		eBtnType _btnType = _boyType.Equals(boyType) ? eBtnType.On : eBtnType.Off;
		
		btnArr[(int)_btnType].SetActive(true);
	}
	
	//버튼 초기화
	private void ResetBtn()
	{
		for(int i=0; i < btnArr.Length; i++)
		{
			btnArr[i].SetActive(false);
		}
	}
	
#endregion
}
