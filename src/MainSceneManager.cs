/*
 * Controls the main menu scene and routes its buttons to popups, links and scene changes. Leaving
 * goes through OnChangeScene. Without a saved girl name it shows the name-entry layer first, and
 * without cached bundles it goes to the resource download scene. Otherwise it loads bundles, and
 * their completion event calls GoNextScene. The target is kept in m_ForceNextScene, so OnNextScene
 * can retry it after the name is made and GoNextScene can read it. SceneEnable must run before
 * OnChangeScene, since it creates the bundle logic and subscribes GoNextScene.
 */
using UnityEngine;
using System;
using static CommonDefine;
using static BundleManager;

public class MainSceneManager : RSceneController {

    private static MainSceneManager _instance;
    /// <summary>
    /// Resolves the instance lazily: an existing component in the scene, or else a component added
    /// to a GameObject named after the type, which is created if absent.
    /// </summary>
    public static MainSceneManager Instance
    {
        get {
            if (_instance == null)
            {
                _instance = (MainSceneManager)FindObjectOfType(typeof(MainSceneManager));

                if (_instance == null) {
                    string managerName = typeof(MainSceneManager).ToString();
                    GameObject go = GameObject.Find(managerName);
                    if (go == null) {
                        go = new GameObject();
                        go.name = managerName;
                    }
                    _instance = go.AddComponent<MainSceneManager>();
                }
            }
            return _instance;
        }
    }

	BundleManager.BundleLogic bundleMa;

    //==================== Make name Temp =====================
    public GameObject makeNameRoot;
    public MakeNameManager makeNameObj;

    //=================== setting popup ========================
    public SettingPopup settingPop;

    //================== couponPopup ========================
    public CouponPop couponPop;

    [SerializeField]
    private string bannerEventURL = string.Empty;

    public enum eMainPop
    {
        prevAdPop,
        MAXCOUNT,
        Undefine
    }

    public ScenePopupManager popupMng;

	public LoginManager loginManager;
	
	/// <summary>
	/// Stays Undefine until OnChangeScene stores a target.
	/// </summary>
	private CommonDefine.eScene m_ForceNextScene = CommonDefine.eScene.Undefine;

	public override void SceneEnable()
	{
		base.SceneEnable();
		Singleton<GameBase>.Instance.SDKManager.iconAdView(true);

		Singleton<TimeEventManager>.Instance.CheckEvent();

        makeNameRoot.SetActive(false);
        bundleMa = new BundleManager.BundleLogic();
        // Static event: the handler is removed before it is added so it is held only once.
        BundleManager.BundleLogic.OnCompleteLoad -= GoNextScene;
        BundleManager.BundleLogic.OnCompleteLoad += GoNextScene;

        Singleton<GameBase>.Instance.SDKManager.libaryCheck();

        MiriRex.Instance.ShowPopup("YOUR_OFFERWALL_ID");
	}
    	
	public void OnChangeScene(CommonDefine.eScene _NextSceneType)
	{   
		// Clears the selected record tab on every scene change request, including retries through
		// OnNextScene.
		Singleton<GameBase>.Instance.dataManager.UIdata.selectRecordTapBoy = CommonDefine.eCharacterType.Undefine;
		m_ForceNextScene = _NextSceneType;
		Singleton<GameBase>.Instance.loadingObj.SetLoading(true);
        if (!IsMadeGirlName())
        {
            // Each early exit clears the loading indicator that was just turned on.
            Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
            Singleton<GameBase>.Instance.SDKManager.iconAdView(false);
            // The name layer later calls OnNextScene, which comes back here with the stored
            // target.
            ShowMakeNameObj(true);
        }
        else if (!bundleMa.CacheCheck())
        {
            Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
            // With bundles not cached, the download scene opens instead of the requested target.
            Singleton<GameBase>.Instance.sceneManager.OnChangeScene(eScene.Scene_ResourceDown, true);
        }
        else
        {
            // Loading runs as a coroutine on this component. The scene change happens in
            // GoNextScene through OnCompleteLoad, not here.
            StartCoroutine(bundleMa.LoadBundles());
        }
		
	}

    public void OpenLoginManager()
    {
        if (loginManager.isActiveAndEnabled)
        {
            // An active manager is asked to reopen its login popup. An inactive one is only
            // activated, which runs its OnEnable instead.
            loginManager.DoOpenLogin();
        }
        else
        {
            loginManager.gameObject.SetActive(true);
        }        
    }

    public void OnNextScene()
    {
        OnChangeScene(m_ForceNextScene);
    }

    public void OnBannerEvent()
    {
        Application.OpenURL(bannerEventURL);
    }

    public void ShowMakeNameObj(bool _isShow)
    {
        makeNameRoot.SetActive(_isShow);

        if (!_isShow)
            return;

        makeNameObj.InitMakeName(this);
    }

    /// <summary>
    /// Only the first-name key is checked: an empty or missing value means no name has been made.
    /// </summary>
    private bool IsMadeGirlName()
    {
        string curFirstName = Singleton<GameBase>.Instance.dataManager.GetData(eLocalSaveKey.GirlFirstlName.ToString(), string.Empty);
        if (!string.IsNullOrEmpty(curFirstName))
        {
            return true;
        }

        return false;
    }

    private void GoNextScene()
    {
        // Going to the wait room before the prologue is finished, outside test mode, redirects to
        // the prologue and records the main scene as the scene to return to.
        if (m_ForceNextScene.Equals(eScene.Scene_WaitRoom) && !Singleton<GameBase>.Instance.isTestMode
            && !Singleton<GameBase>.Instance.dataManager.storyData.isCompletePrologue)
        {
            Singleton<GameBase>.Instance.dataManager.storyData.backScene = CommonDefine.eScene.Scene_Main;

            Debug.Log("====================GoPrologueScene ");
            Singleton<GameBase>.Instance.sceneManager.OnChangeScene(eScene.Scene_Prologue);
        }
        else
        {
           Singleton<GameBase>.Instance.sceneManager.OnChangeScene(m_ForceNextScene);	
        } 
    }

    public void OnSettingPopBtn()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(settingPop);
    }

    public void OnGoBookLinkBtn()
    {
    }

    public void OnGoPrevAD()
    {
        // Opens the popup at index 0 of the scene popup list.
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(popupMng.m_CurScenePopup[0]);
    }

    public void OnGoRecordSceneBtn()
    {
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Record);
    }
    
    public void OnCouponBtn()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(couponPop);
    }

    public void OnGoodsBtn()
    {       
    }

    public void OnEventBtn()
    {
        Singleton<GameBase>.Instance.goodsManager.OpenChargeGoods(eChargeType.eventPage);
    }

}
