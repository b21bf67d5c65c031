/*
 * Saves and compares dates for timed limits, all measured against conditionManager.Now. Dates are
 * stored as DateTime.ToString text under caller keys in dataManager and read back with
 * DateTime.Parse, so both sides need the same culture format. Most methods return early, with
 * false or no save, while conditionManager.isSuccess is false. The remaining-time helpers leave
 * the subtraction to inAppManager.
 */
using UnityEngine;
using MelviRia;
using System;

public class TimeCheckManager : MonoBehaviour 
{
    public DateTime testDateTime;

    public void SaveLimitedDay(string _key,eTimerType _type,int _addDate = 1,bool _isMidnightBase = true)
    {
        if(!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return;
        }

        DateTime curDate = GetCurDate();

        DateTime reserveDate = curDate;
        switch (_type)
        {
            // Day counts today as the first day: _addDate 1 stays today, and 3 gives two days
            // later. Hour and Minutes add the full amount. MAXCOUNT and Undefine keep the current
            // date.
            case eTimerType.Day: reserveDate = curDate.AddDays(_addDate - 1); break;
            case eTimerType.Hour: reserveDate = curDate.AddHours(_addDate); break;
            case eTimerType.Minutes: reserveDate = curDate.AddMinutes(_addDate); break;
        }

        DateTime saveDate;
        if (_isMidnightBase)
        {
            // Truncates to midnight, so 15:40 on a day is saved as 00:00 on that day.
            saveDate = new DateTime(reserveDate.Year, reserveDate.Month, reserveDate.Day);
        }
        else
        {
            saveDate = reserveDate;
        }
        
        Singleton<GameBase>.Instance.dataManager.SaveCurData(_key, saveDate.ToString());
    }

   

    public bool IsPastLimitedDay(string _saveKey,bool _isMidnightBase = true)
    {
        if (!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return false;
        }

        // The default is the current time, so a missing key parses as now and the result is false;
        // the empty check only catches a stored empty string.
        string data = Singleton<GameBase>.Instance.dataManager.GetData(_saveKey, GetCurDate().ToString());
        if (string.IsNullOrEmpty(data))
        {
            return true;
        }

        DateTime limitedDay = DateTime.Parse(data);
        
        DateTime nLimitedDay;
        if (_isMidnightBase)
        {
            nLimitedDay = new DateTime(limitedDay.Year, limitedDay.Month, limitedDay.Day);
        }
        else
        {
            nLimitedDay = limitedDay;
        }

       return IsPastLimitedDay(nLimitedDay, _isMidnightBase);
    }

    public bool IsPastLimitedDayCheck(string _saveKey, bool _isMidnightBase)
    {
        if (!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return false;
        }

        // Unlike the overload above, a missing key defaults to empty and so returns true.
        string data = Singleton<GameBase>.Instance.dataManager.GetData(_saveKey, string.Empty);
        if (string.IsNullOrEmpty(data))
        {
            return true;
        }

        DateTime limitedDay = DateTime.Parse(data);

        DateTime nLimitedDay;
        if (_isMidnightBase)
        {
            nLimitedDay = new DateTime(limitedDay.Year, limitedDay.Month, limitedDay.Day);
        }
        else
        {
            nLimitedDay = limitedDay;
        }

        return IsPastLimitedDay(nLimitedDay, _isMidnightBase);
    }
    
    public bool IsSavedLimitedDay(string _saveKey)
    {
        if (!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return false;
        }

        string data = Singleton<GameBase>.Instance.dataManager.GetData(_saveKey, string.Empty);
        if (string.IsNullOrEmpty(data))
        {
            return false;
        }

        return true;
    }


    public bool IsPastLimitedDay(DateTime _limitedDay,bool _isMidnightBase = true)
    {
        if (!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return false;
        }
        
        // The current day is always truncated to midnight, even when _isMidnightBase is false.
        DateTime curDay = new DateTime(GetCurDate().Year, GetCurDate().Month, GetCurDate().Day);

        DateTime SaveDay;
        if (_isMidnightBase)
        {
            SaveDay = new DateTime(_limitedDay.Year, _limitedDay.Month, _limitedDay.Day);
        }
        else
        {
            SaveDay = _limitedDay;
        }
        
        // Strictly later only. A limit saved for the 3rd is not past on the 3rd and is past from
        // the 4th on.
        if (DateTime.Compare(curDay, SaveDay) > 0)
        {
            return true;
        }
        
        return false;
    }

    public void SaveCurTime(string _key)
    {
        if (!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return;
        }

        Singleton<GameBase>.Instance.dataManager.SaveCurData(_key, GetCurDate().ToString());
    }

    public DateTime GetSaveTime(string _key)
    {
        // A missing key yields one day before now.
        DateTime prevDate = GetCurDate().AddDays(-1);
        

        return Convert.ToDateTime(Singleton<GameBase>.Instance.dataManager.GetData(_key, prevDate.ToString()));
    }

    public TimeSpan GetRemainEventTime(string _key)
    {
        DateTime curDate = GetCurDate();
        string checkSave = Singleton<GameBase>.Instance.dataManager.GetData(_key, curDate.ToString());
        DateTime checkSaveDate = DateTime.Parse(checkSave);
        // Positive while the saved date lies ahead; a missing key defaults to now and gives about
        // zero.
        return Singleton<GameBase>.Instance.SDKManager.inAppManager.GetRemainLimitedTimeSpan(checkSaveDate);
    }

    public TimeSpan GetDifferenceToToday(DateTime _checkDate)
    {
        return Singleton<GameBase>.Instance.SDKManager.inAppManager.GetRemainDailyTime(_checkDate);
    }

    public TimeSpan GetRemainLastDayTime(string _key)
    {
        DateTime curDate = GetCurDate();
        string checkSave = Singleton<GameBase>.Instance.dataManager.GetData(_key, curDate.ToString());
        DateTime checkSaveDate = DateTime.Parse(checkSave);

        // Time elapsed since the saved date; a missing key gives about zero.
        return Singleton<GameBase>.Instance.SDKManager.inAppManager.GetRemainDailyTime(checkSaveDate);
    }

    public bool IsAlreadySaveDate(string _key)
    {
        if (!Singleton<GameBase>.Instance.conditionManager.isSuccess)
        {
            return false;
        }

        string data = Singleton<GameBase>.Instance.dataManager.GetData(_key,string.Empty);
        if (string.IsNullOrEmpty(data))
        {
            return false;
        }

        return true;
    }
    
    public DateTime GetCurDate()
    {
        // Single clock source used by every comparison and save in this class.
        return Singleton<GameBase>.Instance.conditionManager.Now;
    }

    public enum eTimerType
    {
        Day = 0,
        Hour,
        Minutes,
        MAXCOUNT,
        Undefine
    }
}
