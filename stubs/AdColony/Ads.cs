// Stand-in for the AdColony SDK (AdColony.Ads): serves an ad for each configured zone at the end of
// the frame it is requested in, and prints what it shows; nothing is fetched from the network.
using System;
using System.Collections.Generic;

namespace AdColony;

public static class Ads {
    static readonly HashSet<string> zones = new();
    static readonly List<string> requested = new();

    /// <summary>
    /// Stand-in only, the network's dashboard part: the zones that reward a view, with the
    /// currency's name and amount.
    /// </summary>
    public static readonly Dictionary<string, (string name, int amount)> RewardedZones = new();

    public static event Action<InterstitialAd> OnRequestInterstitial;
    public static event Action<string, bool, string, int> OnRewardGranted;
    public static event Action<InterstitialAd> OnExpiring;
    public static event Action<InterstitialAd> OnClosed;

    public static void Configure(string appId, object appOptions, params string[] zoneIds) => zones.UnionWith(zoneIds);

    public static void RequestInterstitialAd(string zoneId, object adOptions) {
        if (zones.Contains(zoneId)) {
            requested.Add(zoneId);
        }
    }

    internal static void Deliver() {
        string[] arrived = requested.ToArray();
        requested.Clear();
        foreach (string zoneId in arrived) {
            OnRequestInterstitial?.Invoke(new InterstitialAd(zoneId));
        }
    }

    public static void ShowAd(InterstitialAd ad) {
        Console.WriteLine("AdColony shows zone " + ad.ZoneId);

        if (RewardedZones.TryGetValue(ad.ZoneId, out (string name, int amount) reward)) {
            OnRewardGranted?.Invoke(ad.ZoneId, true, reward.name, reward.amount);
        }
        OnClosed?.Invoke(ad);
    }

    internal static void Reset() {
        zones.Clear();
        requested.Clear();
        RewardedZones.Clear();
        OnRequestInterstitial = null;
        OnRewardGranted = null;
        OnExpiring = null;
        OnClosed = null;
    }
}
