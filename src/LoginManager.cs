/*
 * Drives login: it picks a path from the saved login type, calls the cloud save manager, and shows
 * one popup from loginPopArr by eLoginPopType index. Login and load results arrive through static
 * actions. The load handlers stay subscribed between OnEnable and OnDisable, while each login
 * handler is added just before a Login call and removes itself when called. Every successful path
 * raises EVENT_LOGIN_COMPLETE, which also reaches EventGameStart here and hides all popups.
 * cloudStringData and lastSaveDataDate keep the last loaded cloud data for the choice popups.
 */
using UnityEngine;
using System;
using static CommonDefine;

public class LoginManager : MonoBehaviour {

    public GameObject[] loginPopArr;

    private string m_CloudStringData = string.Empty;
    private string m_LastSaveDataDate = string.Empty;

    public string cloudStringData {
        get { return m_CloudStringData; }
    }

    public string lastSaveDataDate {
        get { return m_LastSaveDataDate; }
    }

	private void OnEnable()
	{
        CloudSaveManager.ActionGameLoadSuccess += OnCloudDataLoadSuccess;
        CloudSaveManager.ActionGameLoadFail += OnCloudDataLoadFail;
        CloudSaveManager.ActionGameLoadEmpty += OnCloudDataEmpty;
        EventManager.EVENT_LOGIN_COMPLETE += EventGameStart;

        // Undefine's value (5) matches no index below 5, so with up to five popups in the array
        // every one is hidden.
        OpenLoginPop(eLoginPopType.Undefine);

		eLoginType curLoginType = Singleton<GameBase>.Instance.dataManager.GetCurLoginType();
	}

    private void OnDisable()
    {
        CloudSaveManager.ActionGameLoadSuccess -= OnCloudDataLoadSuccess;
        CloudSaveManager.ActionGameLoadFail -= OnCloudDataLoadFail;
        CloudSaveManager.ActionGameLoadEmpty -= OnCloudDataEmpty;
        EventManager.EVENT_LOGIN_COMPLETE -= EventGameStart;
    }

	public void DoOpenLogin()
	{
        OpenCurStateLoginPop();
	}

    void Start () {
	}
	    	
    /// <summary>
    /// Members follow loginPopArr order: each value's int is the array index of its popup.
    /// </summary>
    enum eLoginPopType
    {
        OpenSaveDataPop,
        GuestOpenDataPop,
        LoginPop,
        GuestLoginPop,
        MAXCOUNT,
        Undefine
    }

    private void OpenLoginPop(eLoginPopType _popType)
    {
        for (int i = 0; i < loginPopArr.Length; i++)
        {
            // Only the element whose index equals the enum's int value stays active, and all
            // others are deactivated.
            loginPopArr[i].SetActive(i.Equals((int)_popType));
        }
    }

    private void OpenCurStateLoginPop()
    {
        eLoginType curLoginType = Singleton<GameBase>.Instance.dataManager.GetCurLoginType();
        // A saved cloud login logs in again without asking, and a saved guest starts at once. With
        // no saved type the login popup opens, and any other value does nothing.
        switch (curLoginType)
        {
            case eLoginType.CloudLogin:
                OnLogin();
                break;
            case eLoginType.Guest:
                OnPlayGuest();
                break;
            case eLoginType.Undefine:
                OpenLoginPop(eLoginPopType.LoginPop);
                break;
        }
    }

    private void EventGameStart()
    {
        for (int i = 0; i < loginPopArr.Length; i++)
        {
            loginPopArr[i].SetActive(false);
        }
    }

    public void OnStartGame()
    {
        Singleton<GameBase>.Instance.dataManager.SaveLocalData(eLocalSaveKey.LoginType.ToString(),eLoginType.CloudLogin.ToString());
        EventManager.EVENT_LOGIN_COMPLETE();
    }

    public void OnLogin()
    {
        if (Singleton<CloudSaveManager>.Instance.IsLogin())
            Singleton<CloudSaveManager>.Instance.Logout();

        // One-shot subscription: EventLogin removes itself on its first call, so each Login call
        // is paired with one handler.
        CloudSaveManager.ActionLogin += EventLogin;

        Singleton<CloudSaveManager>.Instance.Login();

        Singleton<GameBase>.Instance.loadingObj.SetLoading(true);
    }

    public void OnCloud()
    {
        Debug.Log("================OnCloud CALL!!_1");

        if (Singleton<CloudSaveManager>.Instance.IsLogin())
            Singleton<CloudSaveManager>.Instance.Logout();

        Debug.Log("================OnCloud CALL!!_2");

        // Unlike OnLogin, a successful login here is followed by a cloud Load, whose result
        // arrives in the OnCloudData handlers.
        CloudSaveManager.ActionLogin += EventCloudLogin;

        Singleton<CloudSaveManager>.Instance.Login();

        Singleton<GameBase>.Instance.loadingObj.SetLoading(true);
    }

    public void OnCheckGuest()
    {
        OpenLoginPop(eLoginPopType.GuestLoginPop);
    }

    public void OnPlayGuest()
    {
        Singleton<GameBase>.Instance.dataManager.SaveLocalData(eLocalSaveKey.LoginType.ToString(), eLoginType.Guest.ToString());
        EventManager.EVENT_LOGIN_COMPLETE();
    }

    private void OnCloudDataLoadSuccess(string _stringData, string _Description, System.Int64 _LastModifiedTimestamp)
    {
        Singleton<GameBase>.Instance.loadingObj.SetLoading(false);

        // Stored before any popup opens, because OpenSaveDataPop reads lastSaveDataDate in its
        // OnEnable.
        m_CloudStringData = _stringData;
        m_LastSaveDataDate = _Description;

        eLoginType curLoginType = Singleton<GameBase>.Instance.dataManager.GetCurLoginType();

        // Guest and cloud logins open GuestOpenDataPop, and an undecided login opens
        // OpenSaveDataPop.
        switch (curLoginType)
        {
            case eLoginType.Guest:
                OpenLoginPop(eLoginPopType.GuestOpenDataPop);
                break;
            case eLoginType.CloudLogin:
                OpenLoginPop(eLoginPopType.GuestOpenDataPop);
                break;
            case eLoginType.Undefine:
                OpenLoginPop(eLoginPopType.OpenSaveDataPop);
                break;
        }
    }

    private void OnCloudDataLoadFail()
    {
        // A failed load logs out and clears the loading indicator without raising login
        // completion, so no popup changes.
        Singleton<CloudSaveManager>.Instance.Logout();

        Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
    }

    private void OnCloudDataEmpty()
    {
        Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
        // Having no cloud data to restore is treated as a fresh cloud login: the cloud type is
        // saved and login completes.
        OnStartGame();
    }

    public void EventCloudLogin(bool _isSuccess)
    {
        // Removed first so that a repeated callback does not run the load again.
        CloudSaveManager.ActionLogin -= EventCloudLogin;
        if (_isSuccess)
        {
            Singleton<CloudSaveManager>.Instance.Load();
        }
        else
        {
            Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
        }
    }

    public void EventLogin(bool _isSuccess)
    {
        CloudSaveManager.ActionLogin -= EventLogin;
        if (_isSuccess)
        {
            // Unlike OnStartGame, this path does not save a login type before completing.
            EventManager.EVENT_LOGIN_COMPLETE();
        }
        else
        {
            string curMsg = string.Empty;
            curMsg = Localization.Get("ANDROID_LOGIN_FAIL");

            Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty,string.Empty, Localization.Get("COMMON_ALERT"), curMsg, Localization.Get("COMMON_OK"), string.Empty, false, false);
            Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
        }
    }

    public void OnSaveCloudDataToLocal()
    {
        // Overwrites local data with the cloud text kept from the last successful load.
        Singleton<GameBase>.Instance.dataManager.SaveLocalDataByCloud(cloudStringData);
        EventManager.EVENT_LOGIN_COMPLETE();
    }

    public void OnSaveLocalDataToCloud()
    {                
        Singleton<GameBase>.Instance.dataManager.SaveCloud();
        EventManager.EVENT_LOGIN_COMPLETE();
    }
}
