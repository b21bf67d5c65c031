/*
 * Posts text or images to Twitter through SPTwitter, logging the user in first when needed and
 * resuming the post afterwards. A post request stores the message and texture and sets a busy flag
 * that blocks new requests until the init, auth or post callback clears it. When not yet
 * authenticated, it marks the request as pending and calls AuthenticateUser, and OnTwitterAuth
 * replays it on success. Image posts either send the given texture or capture the screen without
 * its bottom 8%, with OnActiveObj hiding and restoring objects around the capture. A second path
 * through TwitterKit writes the image to a PNG file and composes a tweet with its own session and
 * flags; success on either path raises OnTwitterPostSuccess.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using SA.Common.Pattern;
using TwitterKit.Unity;

public class TwitterManager : Singleton<TwitterManager> {

    public System.Action OnTwitterPostSuccess;
    public System.Action<bool> OnActiveObj;

    string mMessage = string.Empty;
    bool mIsPosting;
    bool mIsScreenPosting;
    bool mIsPostingFlag; /*!< 포스팅 중 체크 플래그, 예약 포스팅 방지*/
    /// <summary>
    /// Static, so the authenticated state is shared by all instances; it is set only when
    /// authentication succeeds and is never reset in this class.
    /// </summary>
    static bool IsTwitterAuntifivated;
    Texture2D mIllustTex;
    string m_str_Key = "YOUR_TWITTER_CONSUMER_KEY";
    string m_str_Secret = "YOUR_TWITTER_CONSUMER_SECRET";

    #region IOS Data
    /// <summary>
    /// TwitterKit state, kept apart from the SPTwitter state above; mIsTwitterAuntifivated here is
    /// a separate flag from the static one.
    /// </summary>
    TwitterSession mSession;
    bool mIsTwitterAuntifivated;
    bool mIsPosting_IOS;
    #endregion

    void OnEnable()
    {
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnTwitterInitedAction += OnTwitterInit;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnAuthCompleteAction += OnTwitterAuth;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnPostingCompleteAction += OnTwitterPost;
    }

    void OnTwitterInit(TWResult obj)
    {
        mIsPostingFlag = false;
        if (obj.IsSucceeded)
        {
            Debug.Log("Twitter Init");
        }
        else
        {
            Debug.Log("Twitter Init Fail");
        }
    }

    void OnDisable()
    {
        if (object.Equals(SA.Common.Pattern.Singleton<SPTwitter>.Instance, null))
            return;

        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnTwitterInitedAction -= OnTwitterInit;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnAuthCompleteAction -= OnTwitterAuth;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnPostingCompleteAction -= OnTwitterPost;
    }

    void Start()
    {
        // Start runs after OnEnable, so the init, auth and post handlers are attached before Init
        // can report back.
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.Init(m_str_Key, m_str_Secret);
    }

    void OnTwitterAuth(TWResult res)
    {
        Debug.Log("OnTwitterAuth : " + res.IsSucceeded);
        // The busy flag is cleared before the replay below, otherwise the replayed request would
        // stop at the mIsPostingFlag check.
        mIsPostingFlag = false;
        if (res.IsSucceeded)
        {
            IsTwitterAuntifivated = true;
            // mIsPosting marks a request that was interrupted by login; mIsScreenPosting chooses
            // which kind of post to resend, using the stored message and texture.
            if (mIsPosting)
            {
                mIsPosting = false;
                if (mIsScreenPosting)
                    OnTwitterScreenShotPosting(mMessage, mIllustTex);
                else
                    OnTwitterTextPosting(mMessage);
            }
        }
        else
        {
            Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("TWITTER_LOGIN_FAIL"), Localization.Get("COMMON_OK"), string.Empty, false, false);
        }
    }
    void OnTwitterPost(TWResult res)
    {
        Debug.Log("OnTwitterPost : " + res.IsSucceeded);
        if (res.IsSucceeded)
        {
            if (!object.Equals(OnTwitterPostSuccess, null))
                OnTwitterPostSuccess();
        }
        else
        {
            Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("TWITTER_FAIL"), Localization.Get("COMMON_OK"), string.Empty, false, false);
        }

        // Cleared after both success and failure, so the next request is accepted either way.
        mIsPostingFlag = false;
    }

    // Method
    public void OnTwitterTextPosting(string _message = "")
    {
        // Requests made while a post or login is still in progress are dropped, not queued.
        if (mIsPostingFlag)
            return;
        mIsPostingFlag = true;
        mIsScreenPosting = false;
        string sendStr = string.Empty;
        // An empty message reuses the last stored one; a non-empty one is stored so a replay after
        // login can resend it.
        if (string.IsNullOrEmpty(_message))
            sendStr = mMessage;
        else
        {
            sendStr = _message;
            mMessage = _message;
        }

        TwitterTextSend(sendStr);
    }
    public void OnTwitterScreenShotPosting(string _message = "", Texture2D _tex = null)
    {
        if (mIsPostingFlag)
            return;
        mIsPostingFlag = true;
        mIsScreenPosting = true;
        string sendStr = string.Empty;
        if (string.IsNullOrEmpty(_message))
            sendStr = mMessage;
        else
        {
            sendStr = _message;
            mMessage = _message;
        }
        // Kept for the replay after login; null means capture the screen instead.
        mIllustTex = _tex;
        StartCoroutine(TwitterScreenShotSend(sendStr, _tex));
    }

    void TwitterTextSend(string message)
    {
        if (!IsTwitterAuntifivated)
        {
            mIsPosting = true;
                SA.Common.Pattern.Singleton<SPTwitter>.Instance.AuthenticateUser();
        }
        else
        {
            SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(message);
        }
    }

    IEnumerator TwitterScreenShotSend(string _message, Texture2D _tex)
    {
        Debug.Log("IsTwitterAuntifivated : " + IsTwitterAuntifivated);
        // Store links are appended here and not to mMessage, so a replay appends them only once.
        _message = string.Format("{0} And▶{1} ios▶{2}", _message, Localization.Get("SHARE_URL_AOS"), Localization.Get("SHARE_URL_IOS"));
        // In this branch the coroutine ends without yielding, leaving mIllustTex set for the
        // replay.
        if (!IsTwitterAuntifivated)
        {
            mIsPosting = true;
                SA.Common.Pattern.Singleton<SPTwitter>.Instance.AuthenticateUser();
        }
        else
        {
            // ReadPixels needs the frame to be fully rendered, so capture waits for end of frame.
            yield return new WaitForEndOfFrame();
            if (object.Equals(_tex, null))
            {
                if (!object.Equals(OnActiveObj, null))
                {
                    // Objects are hidden, then another end of frame is awaited so the hidden state
                    // is rendered before capture.
                    OnActiveObj(false);
                    yield return new WaitForEndOfFrame();
                }
                // 화면의 가로 세로 데이터를 구한다.
                int width = Screen.width;
                int height = Screen.height;
                // With a screen height of 1080, 8% is 86.4, truncated to 86, so the texture is
                // width×994; the read starts 86 rows up, because Unity's screen origin is
                // bottom-left, which leaves out the bottom strip.
                Texture2D tex = new Texture2D(width, height - (int)(height * 0.08f), TextureFormat.BGRA32, false);

                // Read screen contents into the texture
                tex.ReadPixels(new Rect(0, (int)(height * 0.08f), width, (height - (int)(height * 0.08f))), 0, 0);
                tex.Apply();
                SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(_message, tex);
                Destroy(tex);
                if (!object.Equals(OnActiveObj, null))
                {
                    yield return new WaitForEndOfFrame();
                    OnActiveObj(true);
                }
            }
            else
            {
                SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(_message, _tex);
            }
            Debug.Log("==========_message : " + _message);
            // The stored texture is cleared once the post has been sent, so a later empty request
            // captures the screen again.
            mIllustTex = null;
        }
    }

    IEnumerator TwitterScreenShotSend_IOS(string _message, Texture2D _tex)
    {
        // Any link suffix already present is removed before it is appended again, so text passing
        // through twice carries the links once.
        _message = _message.Replace(string.Format("And▶{0} ios▶{1}", Localization.Get("SHARE_URL_AOS"), Localization.Get("SHARE_URL_IOS")), string.Empty);
        _message = string.Format("{0} And▶{1} ios▶{2}", _message, Localization.Get("SHARE_URL_AOS"), Localization.Get("SHARE_URL_IOS"));
        yield return new WaitForEndOfFrame();
        if (object.Equals(_tex, null))
        {
            if (!object.Equals(OnActiveObj, null))
            {
                OnActiveObj(false);
                yield return new WaitForEndOfFrame();
            }
            // 화면의 가로 세로 데이터를 구한다.
            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height - (int)(height * 0.08f), TextureFormat.BGRA32, false);

            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, (int)(height * 0.08f), width, (height - (int)(height * 0.08f))), 0, 0);
            tex.Apply();
            TwiiterCompose(tex, _message);
            Destroy(tex);
            if (!object.Equals(OnActiveObj, null))
            {
                yield return new WaitForEndOfFrame();
                OnActiveObj(true);
            }
        }
        else
        {
            TwiiterCompose(_tex, _message);
        }
        Debug.Log("==========_message : " + _message);
        mIllustTex = null;
    }
    /// <summary>
    /// Stores the session, marks the TwitterKit path as authenticated and resends the pending
    /// message and texture through OnTwitterScreenShotPosting.
    /// </summary>
    void OnLoginSuccess(TwitterKit.Unity.TwitterSession _session)
    {
        mSession = _session;
        Debug.Log(mSession.id);
        mIsTwitterAuntifivated = true;
        if (mIsPosting_IOS)
        {
            mIsPosting_IOS = false;
            OnTwitterScreenShotPosting(mMessage, mIllustTex);
        }
    }

    void TwiiterCompose(Texture2D tex, string message)
    {
        if (!mIsTwitterAuntifivated)
        {
            mMessage = message;
            mIllustTex = tex;
            mIsPosting_IOS = true;

            // An existing TwitterKit session is reused without showing a login prompt.
            TwitterSession session = Twitter.Session;
            if (session == null)
            {
                Twitter.LogIn(OnLoginSuccess, OnLoginFail);
            }
            else
            {
                OnLoginSuccess(session);
            }
        }
        else
        {
            // Compose takes an image file path, so the texture is encoded to PNG and written to a
            // fixed file name, which each share overwrites.
            byte[] encodedTex = tex.EncodeToPNG();
            File.WriteAllBytes(Application.persistentDataPath + "/twitterShare.png", encodedTex);
            string texUrl = Application.persistentDataPath + "/twitterShare.png";
            Twitter.Compose(mSession, texUrl, message, null, OnComposeSuccess, OnComposeFail, OnComposeCancle);
        }
    }

    void OnLoginFail(TwitterKit.Unity.ApiError _error)
    {
        Debug.Log("Twitter Login Fail : " + _error);
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("TWITTER_LOGIN_FAIL"), Localization.Get("COMMON_OK"), string.Empty, false, false);
    }
    void OnComposeFail(TwitterKit.Unity.ApiError _error)
    {
        Debug.Log("에러코드 : " + _error.code + " 트위터 공유 에러 : " + _error.message);
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("TWITTER_FAIL"), Localization.Get("COMMON_OK"), string.Empty, false, false);
    }
    void OnComposeSuccess(string _detail)
    {
        Debug.Log("ComposeSuccess!: " + _detail);
        if (!object.Equals(OnTwitterPostSuccess, null))
            OnTwitterPostSuccess();
    }
    /// <summary>
    /// Cancelling only logs; no popup is shown and no success event is raised.
    /// </summary>
    void OnComposeCancle()
    {
        Debug.Log("공유 취소");
    }
}
