// Stand-in for the maker's ad and notice SDK: BecomeAdPlugin (init, permission, banners, ad-free), its state kept in files beside the PlayerPrefs.
using System;
using System.IO;
using UnityEngine;

public class BecomeAdPlugin : SA.Common.Pattern.Singleton<BecomeAdPlugin>
{
    public const string DOMAIN_7DAY = "_7DAY";

    private const string PERMISSION_FILE = "BecomeAd_permission";
    private const string ADFREE_FILE = "BecomeAd_adfree";

    public static event Action<bool> InitAdComplete;

    private string m_Domain;
    private string m_Banner = string.Empty;

    public bool isInitSuccess { get; private set; }

    /// <summary>
    /// Initializing needs no network here, so it succeeds at once and reports through InitAdComplete.
    /// </summary>
    public void initAd(string domain, SystemLanguage language)
    {
        m_Domain = domain;
        isInitSuccess = !string.IsNullOrEmpty(domain);
        Debug.Log(string.Format("BecomeAdPlugin.initAd: {0} {1} -> {2}", domain, language, isInitSuccess));
        if (InitAdComplete != null)
        {
            InitAdComplete(isInitSuccess);
        }
    }

    public bool isUseBecomeAd()
    {
        return isInitSuccess;
    }

    /// <summary>
    /// The player's agreement to the SDK's permissions, kept on the device once given.
    /// </summary>
    public bool checkPermission()
    {
        return File.Exists(StatePath(PERMISSION_FILE));
    }

    public void requestPermission()
    {
        File.WriteAllText(StatePath(PERMISSION_FILE), DateTime.Now.ToString("o"));
        Debug.Log("BecomeAdPlugin: permission granted");
    }

    public bool getAdFree()
    {
        return File.Exists(StatePath(ADFREE_FILE));
    }

    public void setAdFree()
    {
        File.WriteAllText(StatePath(ADFREE_FILE), DateTime.Now.ToString("o"));
        hideBanner();
        Debug.Log("BecomeAdPlugin: ad-free set");
    }

    public void showBannerMain(bool isClosedFront, bool isActiveMid)
    {
        ShowBanner("main", isClosedFront, isActiveMid);
    }

    public void showBannerInGame(bool isClosedFront, bool isActiveMid)
    {
        ShowBanner("ingame", isClosedFront, isActiveMid);
    }

    public void hideBanner()
    {
        m_Banner = string.Empty;
        Debug.Log("BecomeAdPlugin: banner hidden");
    }

    /// <summary>
    /// The notice, CPM, app-list and offerwall data come from the maker's ad server, which is not
    /// reached here: each is empty.
    /// </summary>
    public string getAlertData()
    {
        return ServerData("alert");
    }

    public string getCPMData()
    {
        return ServerData("cpm");
    }

    public string getLiveCPMData()
    {
        return ServerData("livecpm");
    }

    public string getAppsData()
    {
        return ServerData("apps");
    }

    public string getOfferwall()
    {
        return ServerData("offerwall");
    }

    public string getOfferwallVersion()
    {
        return ServerData("offerwallversion");
    }

    private void ShowBanner(string place, bool isClosedFront, bool isActiveMid)
    {
        // No banner while ad-free, before init, or over a mid ad that is still on screen.
        if (!isInitSuccess || getAdFree() || isActiveMid)
        {
            Debug.Log("BecomeAdPlugin: banner not shown (" + place + ")");
            return;
        }
        m_Banner = place;
        Debug.Log("BecomeAdPlugin: banner shown (" + place + ", front ad closed: " + isClosedFront + ")");
    }

    private string ServerData(string kind)
    {
        Debug.Log("BecomeAdPlugin: no " + kind + " data for domain " + m_Domain);
        return string.Empty;
    }

    private static string StatePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }
}
