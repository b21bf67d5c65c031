/*
 * Holds references to the game's managers and prepares the app. Awake sets the frame rate, and
 * OnEnable sets persistence across scene loads, screen sleep, test UI, language and localisation.
 * SetLanguage must run before SetLocalization, which maps the chosen m_Lang to a language code for
 * Localization. OnDisable writes the final save time through dataManager, and OnChangeScene moves
 * to NextScene and hides the background group.
 */
using UnityEngine;
using static CommonDefine;
using SA.Common.Pattern;
public class GameBase : Singleton<GameBase>
{
    public RSceneManager sceneManager;
    public RBackManager backManager;
    public RPopupManager popupManager;
    public RGoodsManager goodsManager;
    public TopBarManager topBarManager;
    public RBundleResourceLoadManager bundleManager;
    public DataManager dataManager;
    public RPageEffectManager pageEffectManager;
    public PreLoadDataManager preLoadDataManager;
    public RLayerManager layerManager;
    public SoundManager soundManager;
    public LoadingObject loadingObj;
    public RSDKManager SDKManager;
    public RConditionManager conditionManager;
    public CommonParticleManager commonParticleManager;
    public TimeCheckManager timeCheckManager;
    public GameObject testPop;
    public GameObject popupRoot;

    public GameObject BGGroup;
    public bool isTestMode = true;
    public eScene NextScene = eScene.Scene_WaitRoom;

    public SystemLanguage m_Lang = SystemLanguage.English;

    void Awake()
    {
        // vSync is turned off because Application.targetFrameRate is ignored while vSync is
        // active.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
    }

    void OnEnable()
    {
        BGGroup.SetActive(true);
        // DontDestroyOnLoad keeps the whole GameObject, and the manager objects under it, alive
        // across scene changes.
        DontDestroyOnLoad(this.transform.gameObject);
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
        // The top bar is hidden and the test popup follows isTestMode only when a top bar is
        // assigned; otherwise both keep their scene state.
        if (topBarManager != null)
        {
            topBarManager.gameObject.SetActive(false);
            testPop.SetActive(isTestMode);
        }

        SetLanguage();
        SetLocalization();
        Singleton<DV_FacebookMgr>.Instance.Facebook_Init();
    }

    private void SetLocalization()
    {
        // bytes stays null when the Localization text asset is missing and is passed on as it is.
        byte[] bytes = null;

        TextAsset asset = Resources.Load<TextAsset>("Localization");
        Debug.Log("Load Localization.csv!!");
        if (asset != null)
        {
            bytes = asset.bytes;
        }

        Localization.LoadCSV(bytes, false);

        string langStr = string.Empty;

        // Any language other than these four leaves langStr empty.
        switch (m_Lang)
        {
            case SystemLanguage.Korean:
                langStr = "KOR";
                break;
            case SystemLanguage.Japanese:
                langStr = "JP";
                break;
            case SystemLanguage.English:
                langStr = "ENG";
                break;
            case SystemLanguage.ChineseTraditional:
                langStr = "TW";
                break;
            default:
                break;
        }

        Localization.language = langStr;
    }
    
    /// <summary>
    /// Language Setting
    /// </summary>
    private void SetLanguage()
    {
        // Only English and ChineseTraditional pass through unchanged. Chinese becomes
        // ChineseTraditional, and every other system language, Korean and Japanese included, falls
        // back to English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
            case SystemLanguage.ChineseTraditional:
                m_Lang = Application.systemLanguage;
                break;
            case SystemLanguage.Chinese:
                m_Lang = SystemLanguage.ChineseTraditional;
                break;
            default:
                m_Lang = SystemLanguage.English;
                break;
        }
        Debug.Log("Current SystemLanguage : " + Application.systemLanguage);
        Debug.Log("Current Language :" + m_Lang);
    }

    private void OnDisable()
    {
        dataManager.WriteSaveDatas();
    }

    /// <summary>
    /// Loads NextScene, which is Scene_WaitRoom unless changed, with false as the second argument,
    /// then hides the background shown in OnEnable.
    /// </summary>
    public void OnChangeScene()
    {
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(NextScene, false);
        BGGroup.SetActive(false);
    }
}
