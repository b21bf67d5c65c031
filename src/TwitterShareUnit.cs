/*
 * A one-time Twitter share reward. Clicking shares a localized promo image with event text through
 * TwitterManager. On a success event it saves "true" under twitShareComplete, adds rewardValue
 * gold, shows a popup, refreshes the completion marker and saves to the cloud. It listens for
 * success only while enabled.
 */
using UnityEngine;

public class TwitterShareUnit : MonoBehaviour {

    const string SHARE_COMPLETE_KEY = "twitShareComplete";

    public int rewardValue;
    public GameObject shareCompleteObj;

    void OnEnable()
    {
        Singleton<TwitterManager>.Instance.OnTwitterPostSuccess += OnShareSuccess;
        SetCompleteBtn();
    }

    void SetCompleteBtn()
    {
        bool value = false;
        // The default "false" makes a first run parse as not shared; any stored value must parse
        // as a bool or bool.Parse throws.
        string _getReward = Singleton<GameBase>.Instance.dataManager.GetData(SHARE_COMPLETE_KEY, "false");
        value = bool.Parse(_getReward);

        shareCompleteObj.SetActive(value);
    }

    void OnDisable()
    {
        Singleton<TwitterManager>.Instance.OnTwitterPostSuccess -= OnShareSuccess;
    }

    public void OnShareTwitter()
    {
        Debug.Log("Read Texture : " + string.Format("Texture/Main/share_00_{0}", Global_Base.GetLanguageFileString()));
        // If the sprite is missing, reading .texture throws before anything is posted.
        Texture2D _img = Resources.Load<Sprite>(string.Format("Texture/Main/share_00_{0}", Global_Base.GetLanguageFileString())).texture;
        // Passing a texture makes TwitterManager post this image instead of a screen capture.
        Singleton<TwitterManager>.Instance.OnTwitterScreenShotPosting(Localization.Get("TWITTER_EVENT_SHARE"), _img);

        EventManager.EVENT_DOING_IN_CHARGE_POP();
    }

    void OnShareSuccess()
    {
        // The flag is saved before SetCompleteBtn runs below, so the marker shows as complete
        // right away.
        Singleton<GameBase>.Instance.dataManager.SaveCurData(SHARE_COMPLETE_KEY, "true");
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, rewardValue.ToString());
    
        string _rewardGold = string.Format(Localization.Get("GET_GOLD"), rewardValue);
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), _rewardGold, Localization.Get("COMMON_OK"), string.Empty, false, false);
        SetCompleteBtn();
        // The cloud save comes last, after both the flag and the gold have been updated.
        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }
}
