/*
 * Draws one day cell of the special attendance board. It sets the day label, and sets the
 * background and colour tints by opened state. It shows the completion mark on opened days and
 * runs the tween on the newest day. It also sets the character sprite, prize icon and amount from
 * the row data. SetUnit is the entry point; it calls SetUI and then SetUnitData.
 */
using UnityEngine;
using System.Text;

public class SpecialAttendanceUnit : MonoBehaviour 
{
	#region const variable
	const string ACTIVE_BG 		= "box_p4_1";
	const string DEACTIVE_BG 	= "box_p4_2";
    const string SD_CHARACTER_NAME = "SD_";
	#endregion

	#region member variable
	public UILabel dayLabel;
	public UISprite characterSprite;
	public UISprite BGSprite;

	public UISprite prizeIcon;
	public GameObject getPrizeCompleteObj;
	public UILabel prizeValue;

	public UITweener newDayMarkTweener;

	/// <summary>
	/// The values index UIColor, so that array needs at least four colours in this order.
	/// </summary>
	private enum eColor
	{
		DeactiveCharacter,
		ActiveCharacter,
		DeactiveDay,
		ActiveDay
		
	}		

	public Color[] UIColor;
	#endregion

	#region unity life cycle
	void OnEnable()
	{
		// Starts disabled; SetUI enables it again only for the newest opened day.
		newDayMarkTweener.enabled = false;

	}
	#endregion
	
	public void SetUnit( AttendanceUnit _attendData, int _curDay, bool _isOpen, bool _isLastOpenUnit )
    {
		// The localized COMMON_DAY format receives the 1-based day number.
		dayLabel.text = string.Format(Localization.Get("COMMON_DAY"), _curDay);

		if (_isOpen) 
		{	// 오픈 되었을 경우
			SetUI( ACTIVE_BG, eColor.ActiveCharacter, eColor.ActiveDay, _isOpen, _isLastOpenUnit );
		}
		else
		{ 	// 아직 오픈되지 않은 경우
			SetUI( DEACTIVE_BG, eColor.DeactiveCharacter, eColor.DeactiveDay, _isOpen, _isLastOpenUnit );
		}

		SetUnitData( _attendData );
    }

	private void SetUI( string _BGName, eColor _charColor, eColor _dayColor, bool _isOpen, bool _isLastOpenUnit )
	{
		getPrizeCompleteObj.SetActive( _isOpen );
		BGSprite.spriteName = _BGName;

		characterSprite.color = UIColor[(int)_charColor];
		dayLabel.color = UIColor[(int)_dayColor];

		if (_isOpen) 
		{	// 출석했다면 new 마스크를 보여준다.
			if (_isLastOpenUnit) 
			{	// 최신 출석체크라면
				newDayMarkTweener.enabled = true;
			}
		}
	}

	private void SetUnitData( AttendanceUnit _attendData )
	{
        StringBuilder spriteName = new StringBuilder();
        spriteName.Append(SD_CHARACTER_NAME);
        // SDCharacterType is appended to the prefix, so a type of 3 gives the sprite name "SD_3".
        spriteName.Append(_attendData.SDCharacterType);
        characterSprite.spriteName = spriteName.ToString();
        // Resizes the sprite to its atlas image, since character images can differ in size.
        characterSprite.MakePixelPerfect();

		// PrizeType serves as the icon sprite name as well as the goods type name.
		prizeIcon.spriteName = _attendData.PrizeType;

		prizeValue.text = string.Format("X{0}", _attendData.PrizeValue);
	}
}
