/*
 * A one-time reward button that opens a landing web page and grants gold. The claimed flag is
 * stored as the string "true" under rewardKey in the data manager. On enable it shows completeObj
 * from that flag and picks the URL by language. OnLandingPage saves the flag, opens the page and
 * fires the charge-pop event. After a short delay it adds rewardValue gold, refreshes completeObj
 * and shows a popup.
 */
using UnityEngine;
using System.Collections;

public class PageLandingUnit : MonoBehaviour {

    public GameObject completeObj;

    public string rewardKey = string.Empty;
    public string landingURL = string.Empty;
    public string rewardValue = string.Empty;

    [SerializeField]
    public string LandingURL_EN;
    public string LandingURL_TW;
    public string LandingURL_JP;

    string m_LandingUrl;

    void OnEnable()
    {
        SetCompleteObj();

        // Only Traditional Chinese gets the TW address; every other language, Japanese included,
        // gets the EN address.
        switch (Singleton<GameBase>.Instance.m_Lang)
        {
            case SystemLanguage.ChineseTraditional:
                m_LandingUrl = LandingURL_TW;
                break;
            default:
                m_LandingUrl = LandingURL_EN;
                break;
        }
    }

    void SetCompleteObj()
    {
        // A missing key comes back empty and counts as unclaimed; any stored value must be "true"
        // or "false" (any case), or bool.Parse throws.
        string _getReward = Singleton<GameBase>.Instance.dataManager.GetData(rewardKey, string.Empty);
        bool value = false;
        if (!string.IsNullOrEmpty(_getReward))
        {
            value = bool.Parse(_getReward);
        }

        completeObj.SetActive(value);
    }

    public void OnLandingPage()
    {
        // The flag is saved before the page opens and before the gold arrives.
        Singleton<GameBase>.Instance.dataManager.SaveCurData(rewardKey, "true");
        Application.OpenURL(m_LandingUrl);

        EventManager.EVENT_DOING_IN_CHARGE_POP();
        StartCoroutine(GetReward());
    }

    IEnumerator GetReward()
    {
        // WaitTimer yields a 0.2 s WaitForSeconds, counted in scaled game time, so the gold,
        // refresh and popup come after that delay.
        yield return StartCoroutine(WaitTimer());
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, rewardValue);
        // Rereads the flag saved in OnLandingPage, so completeObj now shows as claimed.
        SetCompleteObj();
        string alertString = string.Format(Localization.Get("GET_GOLD"), rewardValue.ToString());
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), alertString, Localization.Get("COMMON_OK"), string.Empty, false, false);
    }

    IEnumerator WaitTimer()
    {
        yield return new WaitForSeconds(0.2f);
    }
}
