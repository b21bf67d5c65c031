/*
 * Keeps a server-based clock and tracks popup conditions in the shared data manager. GetServerTime
 * fetches a JSON time and stores it with the local time of receipt, and Now adds the local time
 * elapsed since then; a failure raises a network popup whose OK handler retries. Start waits for
 * the first fetch, then counts attendance against the saved final date. Condition values live
 * under keys made of the condition type name plus a pref key: UpdateCondition advances them,
 * SetPopupCondition overwrites them and CheckPopupCondition compares them with a condition's
 * count. Pausing clears the success flag, and resuming fetches again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;


public class RConditionManager : MonoBehaviour {
	private const int SERVER_TRY_COUNT = 3;

	/// <summary>
	/// Default ToString of Now, the server-based clock.
	/// </summary>
	public string curServerTime { get { return Now.ToString (); } }

	bool mIsSuccess = false;
	bool mIsBackground;

	DateTime mServerTime;
	DateTime mLocalTime;

	/// <summary>
	/// The first attendance check waits until the first server time request has ended.
	/// </summary>
	IEnumerator Start () {
        yield return StartCoroutine (GetServerTime ());

        SetFirstCondition ();
    }

    public bool isSuccess { get { return mIsSuccess; } }

    public void SetFirstCondition() 
	{
		SaveAttendCountData ();
	}

	public int attendCount 
	{
		get 
		{
			// Returns -1 while no attendance count has been saved.
			return Convert.ToInt32 (Singleton<GameBase>.Instance.dataManager.GetData (CommonDefine.eCondition.AttendanceCount.ToString (), "-1"));
		}
	}

	int CheckDifferenceDay(DateTime _CompareDate){
		// TimeSpan.Days truncates, so a gap of 1 day 22 hours gives 1 and one of 23 hours gives 0.
		return GetDifferenceTme(_CompareDate).Days;
	}

	public TimeSpan GetDifferenceTme(DateTime _compareDate){
		// GetCurDateTime formats Now with the full "F" pattern, which drops fractions of a second,
		// and Convert.ToDateTime reads it back with the current culture.
		DateTime day = Convert.ToDateTime(GetCurDateTime ());
		TimeSpan result = Convert.ToDateTime(day).Subtract (Convert.ToDateTime( _compareDate));
		return result;
	}

	public TimeSpan GetDifferenceTme(string _compareDate){
		DateTime curDate = Now;
		// Same round trip through the "F" pattern as the DateTime overload, but without starting a
		// server fetch.
		string test = curDate.ToString ("F");
		TimeSpan result = Convert.ToDateTime(test).Subtract (Convert.ToDateTime( _compareDate));
		return result;
	}

	public string GetCurDateTime(){
		// The fetch started here finishes later, so the returned text uses the server time already
		// held.
		StartCoroutine (GetServerTime ());
		return Now.ToString("F");
	}

	int SaveAttendCountData(){
		string date = Singleton<GameBase>.Instance.dataManager.GetData (CommonDefine.eFinalSaveData.FinalDate.ToString (), "01/01/0001 00:00:00");
		int count = Singleton<GameBase>.Instance.dataManager.conditionData.attendCount;
		// An unsaved FinalDate defaults to year 1, so a first run counts as a new day; a gap under
		// one full day returns the count without saving.
		if(CheckDifferenceDay( Convert.ToDateTime( date ) ) <= 0)
		{
				return count;
		}else{
			count += 1;
		}
			
		Singleton<GameBase>.Instance.dataManager.SaveCurData (CommonDefine.eCondition.AttendanceCount.ToString (), count.ToString ());
		return count;
	}
		
	public bool isPastOneDayMore( int _checkDay ){
		string date = Singleton<GameBase>.Instance.dataManager.GetData (CommonDefine.eFinalSaveData.FinalDate.ToString (), "01/01/0001 00:00:00");
		if(CheckDifferenceDay( Convert.ToDateTime( date ) ) <= 0)
		{
			return false;
		}
		return true;
	}

	void OnDisable(){
	}

	void SaveFinalDatas(){
	}

	//팝업조건 체크.
	public bool CheckPopupCondition(Conditions _condition, string _prefKey)
	{
		System.Text.StringBuilder csb = new System.Text.StringBuilder ();
		// The key is the condition type followed by the pref key, as GetConditionKey builds it.
		csb.Append (_condition.conditionType);
		csb.Append (_prefKey);

		bool isTarget = false;
		// AttendanceCount ignores the key and compares the global attendance total. ShowCount and
		// OpenCount stay true while the stored count is below the limit, Day needs more than count
		// whole days since the stored date, CurScene matches the current scene, and any other type
		// returns false.
		switch (_condition.conditionType) {
		case CommonDefine.eCondition.AttendanceCount:
			isTarget = CheckUpCountCondition (csb.ToString(), _condition.count);
			break;
		case CommonDefine.eCondition.ShowCount:
			isTarget = CheckDownCountCondition (csb.ToString(), _condition.count);
			break;
		case CommonDefine.eCondition.Day:
			isTarget = CheckContainDayCondition (csb.ToString(), _condition.count);
			break;
		case CommonDefine.eCondition.OpenCount:
			isTarget = CheckOpenCountCondition (csb.ToString(), _condition.count);
			break;
		case CommonDefine.eCondition.CurScene:
			isTarget = CheckOpenScnene (_condition.showSceneType);
			break;
		}
		return isTarget ;
	}

	public bool CheckOpenScnene(CommonDefine.eScene _sceneType)
	{
		Debug.LogFormat("==========curScene : {0}\t/\tcheckScene : {1}", Singleton<GameBase>.Instance.sceneManager.curScene, _sceneType);
		return Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals (_sceneType);
	}

	//전처리 숫자값 증가
	public void UpdateCondition(Conditions _condition, string _prefKey)
	{
		System.Text.StringBuilder csb = new System.Text.StringBuilder ();
		csb.Append (_condition.conditionType);
		csb.Append (_prefKey);
		switch (_condition.conditionType) {
		case CommonDefine.eCondition.AttendanceCount:
		case CommonDefine.eCondition.ShowCount:
			// A missing key starts at 0, so the first update stores 1.
			int pref = int.Parse(Singleton<GameBase>.Instance.dataManager.GetData (csb.ToString(), "0" ));
			pref++;
			Singleton<GameBase>.Instance.dataManager.SaveCurData (csb.ToString(), pref.ToString());
			break;
		case CommonDefine.eCondition.Day:
			// Now is read before the fetch started here can finish, so the stamp uses the server
			// time already held.
			StartCoroutine (GetServerTime ());
            Singleton<GameBase>.Instance.dataManager.SaveCurData (csb.ToString(), Now.ToString());
			break;
		case CommonDefine.eCondition.OpenCount:
			int countPref = int.Parse(Singleton<GameBase>.Instance.dataManager.GetData (csb.ToString(), "0" ));
			countPref++;
			Singleton<GameBase>.Instance.dataManager.SaveCurData (string.Format (csb.ToString(), csb), countPref.ToString());
			break;
		}
	}

	bool CheckOpenCountCondition (string _key, int _conditionCount){
		int pref = int.Parse( Singleton<GameBase>.Instance.dataManager.GetData ( _key.ToString() , "0" ) );
		// True while the stored open count is under the limit, for example 2 of 3.
		if (pref < _conditionCount) {
			return true;
		}
		return false;
	}

	bool CheckDownCountCondition(string _key, int _countCondition)
	{
		int pref = int.Parse(Singleton<GameBase>.Instance.dataManager.GetData ( _key , "0" ));
		// A missing key reads as 0, so the popup shows until the stored count reaches the limit.
		if (int.Parse (Singleton<GameBase>.Instance.dataManager.GetData (_key, "0") ) < _countCondition) {
			return true;
		}
		return false;
	}

	bool CheckUpCountCondition(string _key , int _countCondition)
	{
		// attendCount is -1 until attendance is first saved, so any limit of 0 or more fails until
		// then.
		if (attendCount >= _countCondition) {
			return true;
		}
		return false;
	}

	bool CheckContainDayCondition(string _key, int _countCondition)
	{
		string pref = Singleton<GameBase>.Instance.dataManager.GetData(_key, "01/01/0001 00:00:00");
		DateTime prefDate = Convert.ToDateTime (pref);
		int count = CheckDifferenceDay (prefDate);
		// Strictly greater: with count 3 a date stored 4 days ago passes and one 3 days ago does
		// not; a missing date defaults to year 1 and passes.
		if (count > _countCondition) {
			return true;
		}
		return false;
	}

	//전처리 숫자값 설정
	public void SetPopupCondition(CommonDefine.eCondition _condition, string _prefKey, string _value)
	{
		// Uses the same type-plus-key format that CheckPopupCondition builds, so values stored
		// here are read back there.
		Singleton<GameBase>.Instance.dataManager.SaveCurData (GetConditionKey(_condition, _prefKey), _value);
	}

	public string GetConditionKey(CommonDefine.eCondition _condition, string _prefKey)
	{
		StringBuilder csb = new StringBuilder ();
		csb.Append (_condition);
		csb.Append (_prefKey);
		return csb.ToString ();
	}

    public DateTime Date {
        get {
            DateTime now = Now;
            // Midnight of the current server-based date.
            return new DateTime(now.Year, now.Month, now.Day);
        }
    }

    public DateTime Now {
        get
        {
            // Server time plus the local time elapsed since it was fetched; before any successful
            // fetch both fields hold DateTime.MinValue, so this equals the local clock.
            TimeSpan span = DateTime.Now.Subtract(mLocalTime);
            return mServerTime.Add(span);
        }
    }

    #region NetWork Check
    void OnApplicationPause(bool pause)
    {
        // Pausing marks the clock unconfirmed; resuming from the background fetches it again.
        if(pause)
        {
            mIsBackground = true;
            mIsSuccess = false;
        } else 
        {
            if(mIsBackground)
            {
                StartCoroutine( GetServerTime() );
            }

            mIsBackground = false;
        }
    }

    IEnumerator GetServerTime()
    {
		WWW www = new WWW (CommonDefine.curServerTime);
		try
		{
	        yield return www;

	        // The reply is JSON; an HTML page (an error or sign-in page) is not the time.
	        if(www.error == null &&
	            !www.text.Contains("html"))
	        {
				MelviRia.JSONObject serverDate = new MelviRia.JSONObject (www.text);
				string offsetString = serverDate ["utc_offset"].str;
				string dtString = serverDate ["datetime"].str;
				// RoundtripKind keeps the UTC or offset information that the datetime string
				// carries.
				mServerTime = DateTime.Parse(dtString, null, System.Globalization.DateTimeStyles.RoundtripKind);

				mIsSuccess = true;

	            // Taken right after parsing so that Now measures elapsed time from this point.
	            mLocalTime = DateTime.Now;    
	        } else
	        {
	            mIsSuccess = false;
	        }
		}
		finally
		{
			// On failure the popup gets this object and the OnNetworkOK name; OnNetworkOK restarts
			// the fetch.
			if (!mIsSuccess)
			{
				Singleton<GameBase>.Instance.popupManager.CreateCommonPopup (gameObject, "OnNetworkOK", string.Empty, Localization.Get ("COMMON_ALERT"), Localization.Get ("NETWORK_CHECK_ALERT"), Localization.Get ("COMMON_OK"), string.Empty, false, false);
			}
		}
    }
    #endregion

    #region NetWork Popup

    public void OnNetworkOK()
    {
        StartCoroutine( GetServerTime() );
    }
    #endregion
}
