/*
 * Builds the list of mini story buttons from the special attendance data. It creates one button
 * per data row and opens each one according to the special attendance reward count. It also
 * restores each button's read state from the saved per-character flags. The first enable
 * instantiates the buttons; later enables only refresh the open and read states of the existing
 * buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryUnitController : MonoBehaviour {
    private const string ATTEND_DATA_FILE_PATH = "Datas/{0}/SpecialAttendanceData";

    //==============Setting Variable======================
    //===========Member Variable
    public MiniStoryBtnUnit storyUnit;
    public UIGrid unitGrid;
    public GameObject unitRoot;
    //===========Privatevariable
    public List<AttendanceUnit> m_AttendanceData = new List<AttendanceUnit>();
    public List<MiniStoryBtnUnit> m_BtnList = new List<MiniStoryBtnUnit>();
    //=====================================================
    private void OnEnable()
    {
        //Object reactive -> already exist list -> only check new story -> ifnot  exist > Init Object
        if (m_BtnList.Count > 0)
        {
            // Re-enabling refreshes the existing buttons instead of adding a second set.
            CheckNewStory();
        }
        else
        {
            InitObj();
        }
    }
    //=====================================================
    private void InitObj()
    {
        //Attendance Data Load
        LoadAndSetAttendanceData();
    }
    private void LoadAndSetAttendanceData()
    {
        m_AttendanceData = XmlParser.Read<AttendanceUnit>(string.Format(ATTEND_DATA_FILE_PATH, Global_Base.GetLanguageFileString_B()), false, false, false);

        // Read once per build and compared with each button's zero-based position.
        int attendCount = Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardCount();

        for (int i = 0; i < m_AttendanceData.Count; i++)
        {
            // Each copy is parented to the root and reset to zero position and unit scale, and the
            // grid then lays them out.
            MiniStoryBtnUnit _unit = (MiniStoryBtnUnit)Instantiate(storyUnit);
            _unit.transform.parent = unitRoot.transform;
            _unit.transform.localPosition = Vector3.zero;
            _unit.transform.localScale = Vector3.one;
            m_BtnList.Add(_unit);

            Debug.LogFormat("==========attendCount : {0}\t/\ti : {1} / (attendCount >= i) : {2}", attendCount, i, attendCount>=i);
            string _data = Singleton<GameBase>.Instance.dataManager.GetData(string.Format("IsOpenMiniStory_{0}", m_AttendanceData[i].SDCharacterType), "false");
            // Button i is story i+1 and opens when the reward count is at least i. For example, a
            // count of 0 opens only the first button and a count of 2 opens the first three. The
            // read flag defaults to "false" when nothing is saved.
            _unit.SetBtnContents(i + 1, m_AttendanceData[i].SDCharacterType, (attendCount >= i), Convert.ToBoolean(_data), m_AttendanceData[i].SDCharacterType);
        }
        // Asks the grid to lay out the newly added buttons.
        unitGrid.repositionNow = true;
    }
    private void CheckNewStory()
    {
        //===Check Special Attendance Reward Count==
        int attendCount = Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardCount();
        // Reuses the attendance rows loaded at creation, so the button count and the row count
        // stay equal.
        for (int i = 0; i < m_BtnList.Count; i++)
        {
            string _data = Singleton<GameBase>.Instance.dataManager.GetData(string.Format("IsOpenMiniStory_{0}", m_AttendanceData[i].SDCharacterType), "false");

            Debug.LogFormat("==========attendCount : {0}\t/\ti : {1}",attendCount,i);
            
            //===Setting New Btn Contents (Open, Write bool)=======
            m_BtnList[i].SetBtnContents(i + 1, m_AttendanceData[i].SDCharacterType, (attendCount >= i), Convert.ToBoolean(_data), m_AttendanceData[i].SDCharacterType);
        }
    }
}
