/*
 * Popup for choosing whose room to visit. On each enable it creates one unit per character type,
 * starts in the Select button state and switches to Enter once a unit broadcasts
 * EVENT_SELECT_HIS_ROOM. Entering saves the choice and changes to the his room scene, unless the
 * choice is already the current room.
 */
using UnityEngine;

public class ChoiceHisRoomPop : RPopupController 
{
	private enum eSelectState
	{
		Select = 0,
		Enter = 1,
		Undefine = 2
	}

	/// <summary>
	/// Indexed by eSelectState; only the button matching the current state is active.
	/// </summary>
	public GameObject[] selectBtnArr;

	private CommonDefine.eCharacterType m_CurSelectRoomType;

	public UIGrid unitGrid;

	public GameObject unitRoot;

	public ChoiceHisRoomUnit roomUnit;

	void OnEnable()
	{
		EventManager.EVENT_SELECT_HIS_ROOM += EventSelectHisRoom;

		InitObject();
	}

	void OnDisable()
	{
		EventManager.EVENT_SELECT_HIS_ROOM -= EventSelectHisRoom;		
	}

	void InitObject()
	{
		SetSelectBtn(eSelectState.Select);

		// Creates units for character types 0 through 5 under unitRoot each time the popup is
		// enabled.
		for(int i = 0; i < 6; i++)
		{
			ChoiceHisRoomUnit roomUnitObj = GameObject.Instantiate(roomUnit) as ChoiceHisRoomUnit;
			roomUnitObj.InitSelectUnit((CommonDefine.eCharacterType)i);			
			roomUnitObj.transform.parent = unitRoot.transform;
			roomUnitObj.transform.localScale = Vector3.one;
			roomUnitObj.transform.localPosition  = Vector3.zero;
		}

		// Asks the grid to lay out the new children.
		unitGrid.repositionNow = true;
	}

	void SetSelectBtn(eSelectState _selectState)
	{
		for(int i = 0; i < selectBtnArr.Length; i++)
		{
			selectBtnArr[i].SetActive(i.Equals((int)_selectState));
		}
	}
	
	public void OnEnterHisRoom()
	{
		// The popup closes first. If the chosen room is already the current one, nothing else
		// happens and the scene stays as it is.
		OnClosePopup();
		

		if(Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter.Equals(m_CurSelectRoomType))
		{
			return;
		}

		Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter = m_CurSelectRoomType;
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_HisRoom, true);
	}

	private void EventSelectHisRoom(CommonDefine.eCharacterType _characterType)
	{
		m_CurSelectRoomType = _characterType;

		SetSelectBtn(eSelectState.Enter);
	}	
}
