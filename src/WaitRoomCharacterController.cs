/*
 * Reveals waiting-room characters one by one, according to the special attendance reward count.
 * The first enable reads the attendance rows, indexes the character units by type and hides them
 * all. Each enable then shows the characters for rows from showCharacterCount up to the reward
 * count, waiting showWaitTime seconds between reveals. Because showCharacterCount persists, later
 * enables reveal only newly earned characters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaitRoomCharacterController : MonoBehaviour {
    //===============Setting Variable===============
    private const string ATTEND_DATA_FILE_PATH = "Datas/{0}/SpecialAttendanceData";

    //===============Member Variable===============
    public MiniStoryCharacterUnit[] characterUnit;
    /// <summary>
    /// Seconds between one character appearing and the next.
    /// </summary>
    public float showWaitTime;
    //===============Private Variable===============
    private Dictionary<CommonDefine.eCharacterType, MiniStoryCharacterUnit> charList = new Dictionary<CommonDefine.eCharacterType, MiniStoryCharacterUnit>();
    /// <summary>
    /// Number of rows already revealed, and the row where the next reveal starts.
    /// </summary>
    private int showCharacterCount = 0;

    public List<AttendanceUnit> m_AttendanceData = new List<AttendanceUnit>();
    //===============Public Method=================
    private void OnEnable()
    {
        SetCharacterList();
        StartCoroutine(ShowHaveSD());
    }
    private void SetCharacterList()
    {
        // The dictionary is built only once; Dictionary.Add throws if two units share the same
        // character type.
        if (charList.Count > 0)
        {
            return;
        }
        m_AttendanceData = XmlParser.Read<AttendanceUnit>(string.Format(ATTEND_DATA_FILE_PATH, Global_Base.GetLanguageFileString_B()), false, false, false);

        for (int i = 0; i < characterUnit.Length; i++)
        {
            charList.Add(characterUnit[i].curCharacterType, characterUnit[i]);
            characterUnit[i].gameObject.SetActive(false);
        }
    }
    //================================================
    private IEnumerator ShowHaveSD()
    {
        // The loop is inclusive, so a count of 2 reveals rows 0, 1 and 2.
        int attendCount = Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardCount();
        
        //Timimg issue : attendcount not exist for 0.
        for (int i = showCharacterCount; i <= attendCount; i++)
        {
            // The row's SDCharacterType must be a member name of the character type enum and must
            // have a matching unit in charList, or the lookup throws.
            CommonDefine.eCharacterType _CharType = (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), m_AttendanceData[i].SDCharacterType);

            Debug.Log("charType : " + _CharType);
            charList[_CharType].gameObject.SetActive(true);

            // Counted before the wait, so a reveal already made is not repeated when the object is
            // re-enabled.
            showCharacterCount++;
            yield return new WaitForSeconds(showWaitTime);
        }
        yield return null;
    }
}
