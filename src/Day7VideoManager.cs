/*
 * Loads and shows a rewarded video through the shared RewardBasedVideoAd instance, and raises
 * OnVideoReward when an ad that paid a reward is closed. OnEnable attaches the handlers and starts
 * a load. ShowVideoAd runs CheckVideoAd, which shows the ad once it is loaded, or after five
 * seconds requests a new load and stops. The ad handlers set flags, and Update turns a rewarded
 * close into DelayVideoAdReward, which raises the event half a second later. No popup or loading
 * indicator is shown, and subscribers stay attached after a timeout.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;

public class Day7VideoManager : Singleton<Day7VideoManager>
{
    public string AOSVideoId = "ca-app-pub-0000000000000000/0000000000";
    public string IOSVideoId = "ca-app-pub-0000000000000000/0000000000";

    /// <summary>
    /// Subscribers stay attached across shows. The event is raised at most once per rewarded close,
    /// after a 0.5 second delay.
    /// </summary>
    public event System.Action OnVideoReward;

    private string mVideoAdUnitId
    {
        get
        {
            return AOSVideoId;
        }
    }
    private RewardBasedVideoAd mRewardBasedVideo
    {
        get
        {
            return RewardBasedVideoAd.Instance;
        }
    }


    /// <summary>
    /// The rewarded event sets this flag. The close handler reads it and resets it, so each ad
    /// starts unrewarded.
    /// </summary>
    private bool mVideoAdRewardFlag = false;
    /// <summary>
    /// Tells Update to start DelayVideoAdReward. It is set only for a close that followed a reward.
    /// </summary>
    private bool mVideoAdCloseFlag = false;
    private bool misVideoClose = false;

    private void Update()
    {
        // Reward delivery is deferred to the coroutine instead of being raised from inside the ad
        // handler.
        if (mVideoAdCloseFlag)
        {
            mVideoAdCloseFlag = false;
            StartCoroutine(DelayVideoAdReward());
        }

        if (misVideoClose)
        {
            misVideoClose = false;
        }
    }
    #region event
    private void OnEnable()
    {
        mRewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted += OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded += OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed += OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeftApplication;

        LoadRewardBasedVideo();
    }

    private void OnDisable()
    {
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
    private void LoadRewardBasedVideo()
    {
        AdRequest.Builder adBuilder = new AdRequest.Builder();


        AdRequest request = adBuilder.Build();
        mRewardBasedVideo.LoadAd(request, mVideoAdUnitId);
    }

    public void ShowVideoAd()
    {
        // With no network the method returns silently: nothing is shown, no load is retried and no
        // event is raised.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // Stopping by name first keeps a single CheckVideoAd running. This works because the next
        // line starts it with the string overload.
        StopCoroutine("CheckVideoAd");
        StartCoroutine("CheckVideoAd");
    }

    private IEnumerator CheckVideoAd()
    {
        float _time = Time.time;
        // For example, if polling starts at Time.time 10, it stops at the first frame where
        // Time.time is 15 or more.
        float _intervalTime = 5f;

        while (true)
        {
            if (mRewardBasedVideo.IsLoaded())
            {
                mRewardBasedVideo.Show();
                yield break;
            }
            else if (Time.time >= _time + _intervalTime)
            {
                // On timeout a new load is requested and no event is raised, so subscribers get no
                // signal that the show did not happen.
                LoadRewardBasedVideo();
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region HandleEvent
    public void OnRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // A close without an earlier reward event raises nothing.
        if (mVideoAdRewardFlag)
        {
            mVideoAdCloseFlag = true;
            mVideoAdRewardFlag = false;
        }

        misVideoClose = true;

        // A reload is requested after every close so that the next ShowVideoAd can find an ad
        // ready.
        LoadRewardBasedVideo();
    }

    private IEnumerator DelayVideoAdReward()
    {
        // The half-second wait runs before OnVideoReward is raised. If there are no subscribers,
        // nothing happens.
        yield return new WaitForSeconds(0.5f);

        if (OnVideoReward != null)
        {
            OnVideoReward();
        }
    }

    public void OnRewardBasedVideoRewarded(object sender, Reward reward)
    {
        mVideoAdRewardFlag = true;
    }

    /// <summary>
    /// This handler and the ones below only write a line through Debug.LogError.
    /// </summary>
    public void OnRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoLoaded");
    }

    public void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoFailedToLoad: " + args.Message);
    }

    public void OnRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        Debug.LogError("OnrewardBasedVideoOpened");
    }

    public void OnRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoStarted");
    }

    public void OnRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoLeftApplication");
    }
    #endregion
}
