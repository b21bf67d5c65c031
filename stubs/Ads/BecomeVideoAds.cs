// Stand-in for the maker's video ad component: BecomeVideoAds and its finished event.
using System;
using UnityEngine;

/// <summary>
/// The scripts only listen to BecomeVideoAdsFinished and never ask this component for a video, so
/// nothing here raises it (the game's rewarded videos go through RewardBasedVideoAd).
/// </summary>
public class BecomeVideoAds : MonoBehaviour
{
    public static event Action BecomeVideoAdsFinished;
}
