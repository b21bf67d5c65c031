// Stand-in for Google Mobile Ads: RewardBasedVideoAd, AdRequest, Reward; a video loads at once and plays through to its reward.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();

        private string m_AdUnitId;
        private bool m_IsLoaded;

        public static RewardBasedVideoAd Instance
        {
            get { return s_Instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            // Only a null request or an empty id fails here, while the real SDK can also fail
            // later for network errors or no fill.
            if (request == null || string.IsNullOrEmpty(adUnitId))
            {
                m_IsLoaded = false;
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid request" });
                }
                return;
            }
            m_AdUnitId = adUnitId;
            m_IsLoaded = true;
            // The load succeeds at once and OnAdLoaded fires inside this call, unlike the real
            // SDK, where loading is asynchronous and the event comes later.
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return m_IsLoaded;
        }

        /// <summary>
        /// Plays the loaded video through: it opens, starts, rewards and closes. A shown video is used
        /// up, so the next Show needs another LoadAd.
        /// </summary>
        public void Show()
        {
            if (!m_IsLoaded)
            {
                Debug.Log("RewardBasedVideoAd.Show: no ad loaded");
                return;
            }
            m_IsLoaded = false;
            Debug.Log("RewardBasedVideoAd: playing " + m_AdUnitId);
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdStarted != null)
            {
                OnAdStarted(this, EventArgs.Empty);
            }
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward());
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
