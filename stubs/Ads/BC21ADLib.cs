// Stand-in for the maker's ad SDK (front, mid, end and icon ads): BC21ADLib; every ad shows and closes at once.
using System;
using UnityEngine;

public static class BC21ADLib
{
    public enum AniType
    {
        none
    }

    public enum Domain
    {
        _7DAY
    }

    public enum Orientation
    {
        portrait
    }

    private static bool s_IsInit;
    private static bool s_IsIconShown;

    /// <summary>
    /// True once a front ad has been shown and closed.
    /// </summary>
    public static bool IsClosedADFront { get; private set; }

    /// <summary>
    /// True only while a mid ad is on screen; a mid ad closes at once, so it reads false afterwards.
    /// </summary>
    public static bool IsActiveADMid { get; private set; }

    public static void Init(Domain domain, Orientation orientation, Vector2 screenSize, bool option1, bool option2, SystemLanguage language)
    {
        s_IsInit = true;
        Debug.Log(string.Format("BC21ADLib.Init: {0} {1} {2}x{3} {4}", domain, orientation, screenSize.x, screenSize.y, language));
    }

    /// <summary>
    /// Shows the front ad, which closes at once and then calls onClosed.
    /// </summary>
    public static void ReqADFront(Action onClosed, bool option)
    {
        if (!s_IsInit)
        {
            Debug.Log("BC21ADLib.ReqADFront: not initialized");
            return;
        }
        Debug.Log("BC21ADLib: front ad shown and closed");
        IsClosedADFront = true;
        if (onClosed != null)
        {
            onClosed();
        }
    }

    public static void ReqADMid(AniType aniType)
    {
        if (!s_IsInit)
        {
            Debug.Log("BC21ADLib.ReqADMid: not initialized");
            return;
        }
        IsActiveADMid = true;
        Debug.Log("BC21ADLib: mid ad shown (" + aniType + ")");
        IsActiveADMid = false;
        Debug.Log("BC21ADLib: mid ad closed");
    }

    public static void ReqADEnd()
    {
        Debug.Log("BC21ADLib: end ad shown and closed");
    }

    public static void ReqADIcon(bool visible)
    {
        s_IsIconShown = s_IsInit && visible;
        Debug.Log("BC21ADLib: icon ad " + (s_IsIconShown ? "shown" : "hidden"));
    }

    public static void HideADIcon()
    {
        s_IsIconShown = false;
        Debug.Log("BC21ADLib: icon ad hidden");
    }
}
