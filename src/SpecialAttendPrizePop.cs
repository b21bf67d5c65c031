/*
 * Popup that shows the current special-attendance reward. Opening it reads the reward index, takes
 * that row from the language-specific XML, saves a one-day limit under the prize-day key and fills
 * the SD sprite, prize icon and value label. CheckMenuallyConditionCheck allows the popup only
 * after that saved day has passed and while the index is below 6, so opening it blocks it again
 * until the next day.
 */
using System;
using UnityEngine;

public class SpecialAttendPrizePop : RPopupController
{
	private const string ATTEND_DATA_FILE_PATH = "Datas/{0}/SpecialAttendanceData";

	private const string SD_CHARACTER_NAME = "SD_{0}";

	private const string REWARD_PRIZE_CHECK_KEY = "specailPrizeDay";

	public UISprite SDCharacter;

	public UISprite prizeIcon;

	public UILabel prizeValueLabel;

	public override void OnOpenPopup()
	{
		base.OnOpenPopup();
		this.InitPrizePop();
	}

	private int GetAttendCount()
	{
		return Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardIndex();
	}

	private AttendanceUnit GetAttendanceInfo(int _index)
	{
		// Parses the whole XML on each call and indexes by the reward index, so the index must be
		// below the row count.
		return XmlParser.Read<AttendanceUnit>(string.Format("Datas/{0}/SpecialAttendanceData", Global_Base.GetLanguageFileString_B()), false, false, false)[_index];
	}

	private void InitPrizePop()
	{
		AttendanceUnit attendanceInfo = this.GetAttendanceInfo(this.GetAttendCount());
		// Saved as soon as the popup opens, before any reward UI, so a reopen the same day fails
		// the condition check.
		Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay("specailPrizeDay", TimeCheckManager.eTimerType.Day, 1, true);
		string _characterSpriteName = string.Format("SD_{0}", attendanceInfo.SDCharacterType);
		string prizeType = attendanceInfo.PrizeType;
		// When an ad is shown the value is parsed and doubled, for example "50" becomes "100";
		// otherwise the text is used unchanged.
		string _prizeValue = (!WaitRoomSceneManager.Instance.isShowAD) ? attendanceInfo.PrizeValue : (Convert.ToInt32(attendanceInfo.PrizeValue) * 2).ToString();
		this.SetPrizeUI(_characterSpriteName, prizeType, _prizeValue);
	}

	private void SetPrizeUI(string _characterSpriteName, string _prizeIconSpriteName, string _prizeValue)
	{
		this.SDCharacter.spriteName = _characterSpriteName;
		this.SDCharacter.MakePixelPerfect();
		this.prizeIcon.spriteName = _prizeIconSpriteName;
		this.prizeIcon.MakePixelPerfect();
		// Shown with an X prefix, for example "X100".
		this.prizeValueLabel.text = string.Format("X{0}", _prizeValue);
	}

	public void OnOk()
	{
		this.OnClosePopup();
	}

	public override bool CheckMenuallyConditionCheck()
	{
		base.CheckMenuallyConditionCheck();
		DateTime saveTime = Singleton<GameBase>.Instance.timeCheckManager.GetSaveTime("specailPrizeDay");
		if (Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(saveTime, true))
		{
			int specialAttendanceRewardIndex = Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardIndex();
			// Only indices 0 to 5 pass, so this check allows at most six reward days.
			if (specialAttendanceRewardIndex < 6)
			{
				return true;
			}
		}
		return false;
	}
}
