// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost): caches one ad of each kind a location
// and prints what it shows; nothing is fetched from the network.
using System;
using System.Collections.Generic;

namespace ChartboostSDK;

public static class Chartboost {
    static readonly HashSet<CBLocation> interstitials = new();
    static readonly HashSet<CBLocation> rewardedVideos = new();

    public static event Action<CBLocation, int> didCompleteRewardedVideo;
    public static event Action<CBLocation> didDismissInterstitial;
    public static event Action<CBLocation> didDismissRewardedVideo;

    public static void cacheInterstitial(CBLocation location) => interstitials.Add(location);

    public static void cacheRewardedVideo(CBLocation location) => rewardedVideos.Add(location);

    public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

    public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

    public static void showInterstitial(CBLocation location) {
        if (interstitials.Remove(location)) {
            Console.WriteLine("Chartboost shows an interstitial");
            didDismissInterstitial?.Invoke(location);
        }
    }

    /// <summary>
    /// The reward handed on is none: no dashboard sets one here.
    /// </summary>
    public static void showRewardedVideo(CBLocation location) {
        if (rewardedVideos.Remove(location)) {
            Console.WriteLine("Chartboost shows a rewarded video");
            didCompleteRewardedVideo?.Invoke(location, 0);
            didDismissRewardedVideo?.Invoke(location);
        }
    }

    internal static void Reset() {
        interstitials.Clear();
        rewardedVideos.Clear();
        didCompleteRewardedVideo = null;
        didDismissInterstitial = null;
        didDismissRewardedVideo = null;
    }
}
