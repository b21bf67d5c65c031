// Stand-in for Stan's social plugin: SPTwitter (init, sign-in as a local user, posting) and TWResult.
using System;
using UnityEngine;

public class TWResult
{
    public TWResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; private set; }
}

/// <summary>
/// Signing in always succeeds as the local user; a post by a signed-in user succeeds.
/// </summary>
public class SPTwitter : SA.Common.Pattern.Singleton<SPTwitter>
{
    public event Action<TWResult> OnTwitterInitedAction;
    public event Action<TWResult> OnAuthCompleteAction;
    public event Action<TWResult> OnPostingCompleteAction;

    private bool m_IsInited;
    // The plugin keeps its sign-in for the life of the app, as the game's TwitterManager does.
    private static bool m_IsAuthed;

    public void Init(string consumerKey, string consumerSecret)
    {
        m_IsInited = !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(consumerSecret);
        Raise(OnTwitterInitedAction, m_IsInited);
    }

    public void AuthenticateUser()
    {
        m_IsAuthed = m_IsInited;
        Raise(OnAuthCompleteAction, m_IsAuthed);
    }

    public void Post(string status)
    {
        Debug.Log("SPTwitter.Post: " + status);
        Raise(OnPostingCompleteAction, m_IsAuthed && !string.IsNullOrEmpty(status));
    }

    public void Post(string status, Texture2D texture)
    {
        Debug.Log("SPTwitter.Post with image: " + status);
        Raise(OnPostingCompleteAction, m_IsAuthed && texture != null);
    }

    private static void Raise(Action<TWResult> handler, bool isSucceeded)
    {
        if (handler != null)
        {
            handler(new TWResult(isSucceeded));
        }
    }
}
