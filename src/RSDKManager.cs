/*
 * Starts the ad SDKs, reacts to their callbacks, and hands out rewarded-video and offerwall
 * rewards. Start runs SetSDK. initAdComplete then changes scene at once if permission is already
 * granted, or else shows the permission object; its button requests permission, and the agreement
 * OK changes scene. libaryCheck is gated by the flag from the init callback, so it acts at most
 * once per init completion. Video completion counts a mission, fires and clears a one-shot
 * callback, and saves to the cloud.
 */
using UnityEngine;
using GMCore.Common;
using SA.Common.Pattern;
using SA.Common.Models;
using UnityEngine.UI;
using System;

public class RSDKManager : MonoBehaviour
{
    public AdjustScript adjust;
    public BecomeVideoAds videoAds;
    public RInappManager inAppManager;
    public GameObject accessAgreementPop; 
    /// <summary>
    /// Set by initAdComplete and cleared by libaryCheck, so that each init completion allows one ad
    /// check.
    /// </summary>
    private bool flag;
    public Action m_VideoCompleteEvent;
    public GameObject accessPermissionObj; 

    /// <summary>
    /// PlayerPrefs key recording that a successful check has already run; the front ad is skipped
    /// on the very first one.
    /// </summary>
    private string strFirstReqADF = "isFirstReqADF";

    void Start()
    {
        SetSDK();
    }

    public void SetSDK()
    {
        //모두 7Day 로 셋팅해요 ㅇ0ㅎ
        BC21ADLib.Domain domain = BC21ADLib.Domain._7DAY;

        SystemLanguage lang = SystemLanguage.English;

        // Korean and Chinese both map to Korean, and every other system language maps to English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean: lang = SystemLanguage.Korean; break;
            case SystemLanguage.Chinese: lang = SystemLanguage.Korean; break;
            default: lang = SystemLanguage.English; break;
        }

        // Portrait layout against a 720x1280 reference resolution.
        BC21ADLib.Init(domain, BC21ADLib.Orientation.portrait, new Vector2(720, 1280), true, true, lang);

        BecomeAdPlugin.Instance.initAd(BecomeAdPlugin.DOMAIN_7DAY, lang);
        
    }

    private void OnEnable()
    {
        BecomeAdPlugin.InitAdComplete += initAdComplete;
        MiriRex.Event_OfferwallSuccess += OfferwallSuccess;

        BecomeVideoAds.BecomeVideoAdsFinished += BecomeVideoAdsFinished;
 
    }

    private void OnDisable()
    {
        BecomeAdPlugin.InitAdComplete -= initAdComplete;
        MiriRex.Event_OfferwallSuccess -= OfferwallSuccess;

        BecomeVideoAds.BecomeVideoAdsFinished -= BecomeVideoAdsFinished;
     }

    private void BecomeVideoAdsFinished()
    {
        Debug.Log("BecomeVideoAdsFinished");

        Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.MovAds, 1);

        // Cleared after running, so a later finish without a new DoShowVideo call does not repeat
        // the reward.
        if (m_VideoCompleteEvent != null)
        {
            m_VideoCompleteEvent();
            m_VideoCompleteEvent = null;
        }

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    /// <summary>
    /// The point amount is used both in the popup text and, as a string, for the gold value.
    /// </summary>
    void OfferwallSuccess(int point)
    {
        Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.OfferWall, 1);

        string text = string.Format(Localization.Get("GET_GOLD"),point);
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), text, Localization.Get("COMMON_OK"));
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, point.ToString());
        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    public void initAdComplete(bool _flag)
    {
        flag = _flag;

        // Hidden first, then shown again only when checkPermission fails.
        accessPermissionObj.SetActive(false);
        
        if (BecomeAdPlugin.Instance.checkPermission())
        {
Debug.Log("=======OnChangeScene_2");
            Singleton<GameBase>.Instance.OnChangeScene();
            accessPermissionObj.SetActive(false);
        }
        else
        {
            accessPermissionObj.SetActive(true);
        }
        
    }
     
    public void libaryCheck()
    {
        if (flag == true)
        {
            // Reset before the work is done, so repeated calls do nothing until the next
            // initAdComplete(true).
            flag = false;

            Debug.Log("libaryCheck CALL!! : " + BecomeAdPlugin.Instance.isInitSuccess);
            if (BecomeAdPlugin.Instance.isInitSuccess == true)
            {
                Debug.Log("BecomeAdPlugin isInitSuccess !!");

                // The first successful pass only records the key. From the second pass on the
                // front ad is requested, and since PlayerPrefs persists, this carries across app
                // runs.
                if (PlayerPrefs.GetString(strFirstReqADF, "false") == "true")
                {
                    BC21ADLib.ReqADFront(ClosedAdFrontDel, true);
                }

                PlayerPrefs.SetString(strFirstReqADF, "true");
                
                iconAdView(true);
            }
        }
    }
    
    /// <summary>
    /// 타이밍에 따라 광고 출력 여부 결정하기 위한 코드 추가
    /// </summary>
    private void ClosedAdFrontDel()
    {
        // After the front ad closes, shows the main-screen banner rather than the in-game one.
        adViewBanner(true, false);
    }

    
    /// <summary>
    /// 배너 광고 출력 처리
    /// </summary>
    public void adViewBanner(bool visible, bool inGame = true)
    {
        // True shows the in-game or main banner and passes the front-ad-closed and mid-ad states;
        // false hides the banner.
        if (visible)
        {
            if(inGame)
            {
                BecomeAdPlugin.Instance.showBannerInGame(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
            }
            else
            {
                BecomeAdPlugin.Instance.showBannerMain(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
            }
        }
        else
        {
            BecomeAdPlugin.Instance.hideBanner();
        }
    }

    /// <summary>
    /// 아이콘 출력 처리
    /// </summary>
    public void iconAdView(bool visible)
    {
        if (visible)
        {
           BC21ADLib.ReqADIcon(true);
        }
        else
        {
            BC21ADLib.HideADIcon();     
        }
    }

    public void onClick_button_acess(GameObject _button)
    {
        
        // Asks for permission and opens the agreement popup; the scene change waits for
        // OnAgreementOK.
        BecomeAdPlugin.Instance.requestPermission();
       
        accessAgreementPop.SetActive(true);
        
    }
    
    public void OnPersonalInfoLinkBtn()
    {
        Application.OpenURL("http://admin.becomead.com/provision/provision.php?lang=ko");
    }

    public void OnOpenAgreementPop()
    {
    }

    public void OnAgreementOK()
    {
        Singleton<GameBase>.Instance.OnChangeScene();
        accessPermissionObj.SetActive(false);
    }

    /// <summary>
    /// 무료충전
    /// FreeCharge(0); 의 의미는 0번 슬롯에 설정된 오퍼월을 띄어라! 입니다.
    /// </summary>
    public void FreeCharge(int type)
    {
        // Types 0 to 3 open offerwalls 1 to 4; any other value does nothing.
        if (type == 0)
        {
            MiriRex.Instance.ShowOfferwall1();
        }
        else if(type == 1)
        {
            MiriRex.Instance.ShowOfferwall2();
        }
        else if (type == 2)
        {
            MiriRex.Instance.ShowOfferwall3();
        }
        else if (type == 3)
        {
            MiriRex.Instance.ShowOfferwall4();
        }
    }

    public void DoShowVideo(Action _showCompleteEvent, Action _closeEvent)
    {
        // Only one completion callback is held, so a second call replaces a pending one. The
        // finish hook goes through BecomeVideoAdsFinished, so the mission count and cloud save
        // also run; the close callback is passed through as given.
        m_VideoCompleteEvent = _showCompleteEvent;
        Singleton<Day7GlobalVideoAdManager>.Instance.Day7VideoAdFinished = BecomeVideoAdsFinished;
        Singleton<Day7GlobalVideoAdManager>.Instance.Day7VideoAdClosed = _closeEvent;
        Singleton<Day7GlobalVideoAdManager>.Instance.ShowVideoAd();
    }
}
