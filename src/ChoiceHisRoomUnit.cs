/*
 * One selectable room entry in the room choice popup. InitSelectUnit sets its label and portrait
 * from the character type. A tap broadcasts EVENT_SELECT_HIS_ROOM, and every enabled unit then
 * shows its highlight only if its own type matches.
 */
using UnityEngine;

public class ChoiceHisRoomUnit : MonoBehaviour 
{
	private const string BOY_NAME_HEADER = "FRIENDLY_NAME_{0}";
	private const string BOY_SPRITE_HEADER = "sel_p11_{0}";

	public UISprite selectSprite;

	public UILabel roomNameLabel;

	public UISprite characterSprite;

	[HideInInspector]
	public CommonDefine.eCharacterType thisCharacterType = CommonDefine.eCharacterType.Undefine;

	void OnEnable()
	{
		EventManager.EVENT_SELECT_HIS_ROOM += EventSelectUnit;
		// The highlight starts cleared each time the unit is enabled.
		selectSprite.gameObject.SetActive(false);
    }

	void OnDisable()
	{
		EventManager.EVENT_SELECT_HIS_ROOM -= EventSelectUnit;
    }

	public void InitSelectUnit(CommonDefine.eCharacterType _characterType)
	{
		thisCharacterType = _characterType;
		// The key is built from the enum name, such as "FRIENDLY_NAME_<type>", and the localized
		// name is then inserted into the HIS_ROOM_NAME format.
		string characterName = Localization.Get(System.String.Format(BOY_NAME_HEADER, _characterType.ToString()));
		string roomName = string.Format(Localization.Get("HIS_ROOM_NAME"), characterName);
		roomNameLabel.text = roomName;

		// Sprite numbers start at 1, so character type 0 maps to "sel_p11_1".
		int characterNum = (int)_characterType + 1;
		characterSprite.spriteName = string.Format(BOY_SPRITE_HEADER, characterNum);
	}
	
	public void OnSelectUnit(CommonDefine.eCharacterType _characterType)
	{
		EventManager.EVENT_SELECT_HIS_ROOM(_characterType);
	}

	private void EventSelectUnit(CommonDefine.eCharacterType _characterType)
	{		
		selectSprite.gameObject.SetActive(thisCharacterType.Equals(_characterType));
    }
}
