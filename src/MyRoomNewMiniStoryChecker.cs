using UnityEngine;
using System.Collections.Generic;
using static CommonDefine;
using System;

/// <summary>
/// Shows the new mark while any unlocked mini-story is still unread.
/// </summary>
public class MyRoomNewMiniStoryChecker : MonoBehaviour
{
	private const string ATTEND_DATA_FILE_PATH = "Datas/{0}/SpecialAttendanceData";

	public GameObject newMark;

	public List<AttendanceUnit> m_AttendanceData = new List<AttendanceUnit>();

	private void OnEnable()
	{
		m_AttendanceData = XmlParser.Read<AttendanceUnit>(string.Format(ATTEND_DATA_FILE_PATH, Global_Base.GetLanguageFileString_B()));

        for (int i=0; i<m_AttendanceData.Count; i++)
        {
            // Story i counts as unlocked once the special-attendance reward count is at least i.
            // The count does not change inside the loop.
            int curIndex = Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardCount();
            string isReadStory = Singleton<GameBase>.Instance.dataManager.GetData(string.Format("IsOpenMiniStory_{0}", m_AttendanceData[i].SDCharacterType), "false");
            
            Debug.LogFormat("================CheckCharacter : {0}\t/\t isReadStory : {1}", m_AttendanceData[i].SDCharacterType, isReadStory);
            // The saved flag is text. Convert.ToBoolean throws on anything other than "true" or
            // "false", whatever the case.
            if (Convert.ToBoolean(isReadStory) == false && curIndex >= i )
            {
                SetNewMarkVisible(true);
                return;
            }
        }

        SetNewMarkVisible(false);
	}

	void SetNewMarkVisible(bool _isVisible)
	{
		newMark.SetActive(_isVisible);
	}
}
