/*
 * Loads and shows one rewarded video through the shared RewardBasedVideoAd instance, and reports
 * the result through two Action fields that the caller sets. OnEnable attaches the ad event
 * handlers and starts a load. ShowVideoAd checks the network, turns on the loading indicator and
 * starts CheckVideoAd, which shows the ad once it is loaded or gives up after five seconds. The ad
 * handlers record flags, and Update acts on them: a rewarded close runs Day7VideoAdFinished half a
 * second later through DelayVideoAdReward, and an unrewarded close runs Day7VideoAdClosed. Every
 * close also requests a new load.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;

public class Day7GlobalVideoAdManager : Singleton<Day7GlobalVideoAdManager> {
    /// <summary>
    /// Every load uses this unit id, because the mVideoAdUnitId getter returns it.
    /// </summary>
    public string AOSVideoId = "ca-app-pub-0000000000000000/0000000000";
    public string IOSVideoId = "ca-app-pub-0000000000000000/0000000000";

    /// <summary>
    /// DelayVideoAdReward invokes this when a shown ad closes after a reward. A CheckVideoAd
    /// timeout sets it to null, so the caller must assign it again before the next ShowVideoAd.
    /// </summary>
    public System.Action Day7VideoAdFinished;
    /// <summary>
    /// Update invokes this when an ad closes with no reward event. The CheckVideoAd timeout also
    /// clears it.
    /// </summary>
    public System.Action Day7VideoAdClosed;

    private string mVideoAdUnitId {
        get {
            return AOSVideoId;
        }
    }
    private RewardBasedVideoAd mRewardBasedVideo {
        get {
            return RewardBasedVideoAd.Instance;
        }
    }

    /// <summary>
    /// The rewarded event sets this flag. The close handler reads it to choose between the reward
    /// path and the skip path, then resets it.
    /// </summary>
    private bool mVideoAdRewardFlag = false;
    /// <summary>
    /// Tells Update to start DelayVideoAdReward. It is set only when the closed ad had delivered a
    /// reward.
    /// </summary>
    private bool mVideoAdCloseFlag = false;
    /// <summary>
    /// Tells Update to hide the loading indicator. It is set on every close and set again after the
    /// reward callback runs.
    /// </summary>
    private bool misVideoClose = false;
    /// <summary>
    /// Tells Update to invoke Day7VideoAdClosed for a close that came without a reward.
    /// </summary>
    private bool mVideoAdSkipFlag = false;


    /// <summary>
    /// Each flag is cleared before its action runs, so one setting of a flag triggers its action on
    /// a single frame only.
    /// </summary>
    private void Update() {
        if (mVideoAdCloseFlag) {
            mVideoAdCloseFlag = false;
            StartCoroutine(DelayVideoAdReward());
        }

        if (mVideoAdSkipFlag) {
            mVideoAdSkipFlag = false;
            if (Day7VideoAdClosed != null) {
                Day7VideoAdClosed();
            }
        }

        if (misVideoClose)
        {
            misVideoClose = false;

            Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
        }
    }
    #region event
    private void OnEnable() {
        mRewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted += OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded += OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed += OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeftApplication;

        // Loading starts as soon as the handlers are attached, so an ad may already be ready at
        // the first ShowVideoAd.
        LoadRewardBasedVideo();
    }

    private void OnDisable() {
        mRewardBasedVideo.OnAdLoaded -= OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad -= OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening -= OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted -= OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded -= OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed -= OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication -= OnRewardBasedVideoLeftApplication;
    }
    #endregion

    #region Load, Show
    private void LoadRewardBasedVideo() {
        AdRequest.Builder adBuilder = new AdRequest.Builder();

        AdRequest request = adBuilder.Build();
        mRewardBasedVideo.LoadAd(request, mVideoAdUnitId);
    }

    public void ShowVideoAd()
    {
        // With no network, an alert popup is shown and the method returns before the loading
        // indicator is turned on.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(
                gameObject,
                string.Empty, string.Empty,
                Localization.Get("COMMON_ALERT"),
                Localization.Get("NETWORK_CHECK_ALERT"),
                Localization.Get("COMMON_OK"),
                string.Empty,
                false, false
                      );

            return;
        }


        Singleton<GameBase>.Instance.loadingObj.SetLoading(true);

        // Stopping by name first keeps only one CheckVideoAd running. StopCoroutine with a string
        // stops only coroutines started with the string overload, which the next line uses.
        StopCoroutine("CheckVideoAd");
        StartCoroutine("CheckVideoAd");
    }

    private IEnumerator CheckVideoAd() {

        float _time = Time.time;
        // IsLoaded is polled at the end of each frame. For example, if polling starts at Time.time
        // 10, it gives up on the first frame where Time.time reaches 15.
        float _intervalTime = 5f;

        while (true) {
            if (mRewardBasedVideo.IsLoaded()) {
                mRewardBasedVideo.Show();
                yield break;
            }
            else if (Time.time >= _time + _intervalTime) {

                Singleton<GameBase>.Instance.loadingObj.SetLoading(false);

                Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(
                    gameObject,
                    string.Empty, string.Empty,
                    Localization.Get("COMMON_ALERT"),
                    Localization.Get("FREE_AD_ALERT"),
                    Localization.Get("COMMON_OK"),
                    string.Empty,
                    false, false
                          );

                // Clearing both callbacks means a timed-out request never rewards or reports a
                // close later, and the caller's handlers are dropped.
                Day7VideoAdFinished = null;
                Day7VideoAdClosed = null;

                // A fresh load is requested so that a later ShowVideoAd can succeed.
                LoadRewardBasedVideo();
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region HandleEvent
    /// <summary>
    /// The path depends on whether OnRewardBasedVideoRewarded set the reward flag before this
    /// close. The flag is reset here so the next ad starts unrewarded.
    /// </summary>
    public void OnRewardBasedVideoClosed(object sender, System.EventArgs args) {
        misVideoClose = true;

        if (mVideoAdRewardFlag) {
            mVideoAdCloseFlag = true;
            mVideoAdRewardFlag = false;
        } else {
            mVideoAdSkipFlag = true;
        }
        LoadRewardBasedVideo();
    }

    private IEnumerator DelayVideoAdReward() {
        // After 0.5 seconds this invokes Day7VideoAdFinished if it is set. It sets misVideoClose
        // again only when the callback actually ran.
        yield return new WaitForSeconds(0.5f);

        if (Day7VideoAdFinished != null) {

            Day7VideoAdFinished();
            misVideoClose = true;
        }
    }

    public void OnRewardBasedVideoRewarded(object sender, Reward reward) {
        //Action이 너무 빨리 실행되서 화면이 넘어가는 문제 때문이고 local일때는 리워드가 안오니 딜레이를 줌s
        mVideoAdRewardFlag = true;
    }

    /// <summary>
    /// This handler and the ones below only write a line through Debug.LogError.
    /// </summary>
    public void OnRewardBasedVideoLoaded(object sender, System.EventArgs args) {
        Debug.LogError("OnRewardBasedVideoLoaded");
    }

    public void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.LogError("OnRewardBasedVideoFailedToLoad: " + args.Message);
    }

    public void OnRewardBasedVideoOpened(object sender, System.EventArgs args) {
        Debug.LogError("OnrewardBasedVideoOpened");
    }

    public void OnRewardBasedVideoStarted(object sender, System.EventArgs args) {

        Debug.LogError("OnRewardBasedVideoStarted");
    }

    public void OnRewardBasedVideoLeftApplication(object sender, System.EventArgs args) {
        Debug.LogError("OnRewardBasedVideoLeftApplication");
    }
    #endregion
}
