/*
 * A debug screen that shifts the server time by a chosen number of days and passes the shifted
 * date to the time check manager before loading the intro scene. The day offset accumulates across
 * the plus and minus presses and is applied to the current server time each time, not to the last
 * shifted date.
 */
using UnityEngine;

using System;

public class TestScene : MonoBehaviour 
{
    public UILabel curDateLabel;
    public UILabel settingLabel;

    private DateTime m_SaveDate;
    private int day;

    void OnEnable()
    {
    }

    void SetCurDate()
    {
        curDateLabel.text = GetDateTime().ToString();
    }

    DateTime GetDateTime()
    {
        string getTimeString = Singleton<GameBase>.Instance.conditionManager.curServerTime;
        // With no server time, it falls back to 1 January of year 1, turned into a string so that
        // one Convert.ToDateTime call handles both cases.
        if (string.IsNullOrEmpty(getTimeString))
        {
            DateTime NewTime = new DateTime(1, 1, 1);
            getTimeString = NewTime.ToString();
        }
        return Convert.ToDateTime(getTimeString);
    }

    public void OnPlusDay()
    {
        day++;
        // If the offset was 2, another press sets it to 3 and the saved date becomes server time
        // plus three days.
        m_SaveDate = GetDateTime().AddDays(day);
        SetCurDate();
        settingLabel.text = m_SaveDate.ToString();
    }

    public void OnMinusDay()
    {
        day --;
        m_SaveDate = GetDateTime().AddDays(day);
        SetCurDate();
        settingLabel.text = m_SaveDate.ToString();
    }

    public void OnResetDay()
    {
        m_SaveDate = GetDateTime();
        settingLabel.text = m_SaveDate.ToString();
        SetCurDate();
        day = 0;
    }

    public void OnNextScene()
    {   
        // If no button was pressed, m_SaveDate still holds default(DateTime).
        Singleton<GameBase>.Instance.timeCheckManager.testDateTime = m_SaveDate;
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Intro, false);
    }
}
