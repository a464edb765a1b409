/*
 * Shows interstitial and rewarded video ads through three networks: AdColony, Chartboost and Unity
 * Ads. A single persistent instance sets up all three in Start and subscribes to their callbacks.
 * Each show request starts with the network whose turn it is, then falls back to the other two in
 * a fixed order. A successful show hands the next turn to another network in a rotation. Regular
 * ads are also gated by a persisted on/off flag and a countdown that Update runs down. Rewarded
 * ads skip both gates, and their completion callbacks route the reward by the stored reward type.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {
    /// <summary>
    /// Picks which of the three AdColony ID sets SetupAdColony copies into the active fields, and
    /// whether Unity Ads is used at all.
    /// </summary>
    public Market market;

    [Space(5)]
    [Header("AdColony")]
    [Space(5)]
    public string adcolonyAppId_GP;
    public string adcolonyZone_GP;
    public string adcolonyZoneV4VC_GP;

    [Space(5)]
    public string adcolonyAppId_Am;
    public string adcolonyZone_Am;
    public string adcolonyZoneV4VC_Am;

    [Space(5)]
    public string adcolonyAppId_ios;
    public string adcolonyZone_ios;
    public string adcolonyZoneV4VC_ios;

    /// <summary>
    /// These are the active AdColony IDs, copied from the market-specific set by SetupAdColony.
    /// They stay null when market matches none of its cases, and then AdColony is never configured.
    /// </summary>
    string adcolonyAppId;
    string adcolonyZone;
    string adcolonyZoneV4VC;

    [Space(5)]
    [Header("Show Options")]
    [Space(5)]
    public float delayBetweenAds;

    /// <summary>
    /// These hold ads delivered by OnRequestInterstitial. Non-null means an ad is ready to show;
    /// each show clears the slot until the next request completes.
    /// </summary>
    AdColony.InterstitialAd _adRegular;
    AdColony.InterstitialAd _adReward;
    /// <summary>
    /// These name the network tried first on the next regular or rewarded show. Each success
    /// advances it in the cycle AdColony → Chartboost → UnityAds → AdColony.
    /// </summary>
    Ads curAdsId;
    Ads curAdsV4VCId;
    /// <summary>
    /// Countdown in seconds. ShowAds() refuses while it is above 0; Update lowers it to 0. Start
    /// and each shown regular ad reset it to delayBetweenAds, so even the first ad waits the full
    /// delay.
    /// </summary>
    float timeToShowAdsDelay;
    bool adsEnabled;

    [Space(5)]
    [Header("UnityAds")]
    [Space(5)]
    public string unityadsZoneV4VC = "rewardedVideo";
    public string unityadsDefaultZone = "video";

    /// <summary>
    /// A value of -1 sends the reward to GarageControllerNew; any other value sends it to
    /// Converter.
    /// </summary>
    int rewardType = -1;

    public static AdsManager Instance { get; private set; }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the Chartboost handlers paired with
    /// this component's enabled state.
    /// </summary>
    void OnEnable() {
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
    }

    void OnDisable() {
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
    }

    /// <summary>
    /// The first instance survives scene loads and becomes Instance. Any later copy destroys its
    /// own GameObject at once.
    /// </summary>
    void Awake() {
        if (Instance) {
            DestroyImmediate(gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    void Start() {
        SetupAdColony();
        SetupUnityAds();
        SetupChartboost();

        timeToShowAdsDelay = delayBetweenAds;

        // Regular ads stay off only if this key holds exactly the value that DisableAds writes. A
        // missing or different value turns them on. Rewarded ads never read adsEnabled.
        string adsEnableValue = PlayerPrefs.GetString("nY9Eo5l", string.Empty);
        if (adsEnableValue == "ssfo75fb") {
            adsEnabled = false;
        } else {
            adsEnabled = true;
        }
    }

    void SetupAdColony() {
        switch(market) {
            case Market.GooglePlay:
                adcolonyAppId = adcolonyAppId_GP;
                adcolonyZone = adcolonyZone_GP;
                adcolonyZoneV4VC = adcolonyZoneV4VC_GP;
            break;
            case Market.Amazon:
                adcolonyAppId = adcolonyAppId_Am;
                adcolonyZone = adcolonyZone_Am;
                adcolonyZoneV4VC = adcolonyZoneV4VC_Am;
            break;
            case Market.AppStore:
                adcolonyAppId = adcolonyAppId_ios;
                adcolonyZone = adcolonyZone_ios;
                adcolonyZoneV4VC = adcolonyZoneV4VC_ios;
            break;
        }

        // AdColony is configured only with a non-empty app ID. The rewarded zone is passed only
        // when it is set.
        if (adcolonyAppId != null && !adcolonyAppId.Equals(string.Empty)) {
            if (adcolonyZoneV4VC != null && !adcolonyZoneV4VC.Equals(string.Empty)) {
                AdColony.Ads.Configure(adcolonyAppId, null, adcolonyZone, adcolonyZoneV4VC);
            } else {
                AdColony.Ads.Configure(adcolonyAppId, null, adcolonyZone);
            }

            // Ad requests complete asynchronously. The arriving ad is stored in the reward or
            // regular slot by matching its zone ID.
            AdColony.Ads.OnRequestInterstitial += (ad) => {
                if (ad.ZoneId == adcolonyZoneV4VC) {
                    _adReward = ad;
                } else if (ad.ZoneId == adcolonyZone) {
                    _adRegular = ad;
                }
            };

            AdColony.Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) => {
                OnV4VCResult(zoneId, success, name, amount);
            };

            // After an ad expires or closes, a new one is requested for the same zone, so that
            // slot refills.
            AdColony.Ads.OnExpiring += (ad) => {
                RequestInterstitialAd(ad);
            };

            AdColony.Ads.OnClosed += (ad) => {
                RequestInterstitialAd(ad);
            };
            
            AdColony.Ads.RequestInterstitialAd(adcolonyZoneV4VC, null);
            AdColony.Ads.RequestInterstitialAd(adcolonyZone, null);
        }
    }

    /// <summary>
    /// Ads from any zone other than the two active ones are not re-requested.
    /// </summary>
    void RequestInterstitialAd(AdColony.InterstitialAd ad) {
        if (ad.ZoneId == adcolonyZoneV4VC) {
            AdColony.Ads.RequestInterstitialAd(adcolonyZoneV4VC, null); 
        } else if (ad.ZoneId == adcolonyZone) {
            AdColony.Ads.RequestInterstitialAd(adcolonyZone, null); 
        }
    }

    void SetupUnityAds() {
        // Unity Ads is used only on GooglePlay and AppStore. On Amazon it is never initialized,
        // and every Unity show returns false.
        if (MarketUsingUnityAds()) {
            Advertisement.Initialize(Advertisement.gameId);	
        }
    }

    void SetupChartboost() {
        // One ad of each kind is cached up front. The dismiss handlers cache a replacement after
        // each one is shown.
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
	    ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    /// <summary>
    /// Forces one network: 0 Unity, 1 AdColony, 2 Chartboost; other values do nothing. It skips the
    /// adsEnabled and delay checks, but a successful show still advances the rotation and restarts
    /// the delay.
    /// </summary>
    public void ShowAds(int network) {
        switch(network) {
            case 0:
                ShowUnity();
            break;

            case 1:
                ShowAdColony();
            break;
            
            case 2:
                ShowChartboost();
            break;
        }
    }

    public void ShowAds() {
        if (!adsEnabled) {
            return;
        }

        if (timeToShowAdsDelay > 0) {
            return;
        }

        // The current network is tried first, then the other two in rotation order. For example,
        // with curAdsId = Chartboost, no cached Chartboost interstitial and Unity ready, Unity
        // shows and curAdsId becomes AdColony.
        switch(curAdsId) {
            case Ads.AdColony:
                if (!ShowAdColony()) {
                    if (!ShowChartboost()) {
                        if (!ShowUnity()) {
                            Debug.Log("Fail");
                        }
                    }
                }
            break;
            
            case Ads.Chartboost:
                if (!ShowChartboost()) {
                    if (!ShowUnity()) {
                        if (!ShowAdColony()) {
                            Debug.Log("Fail");
                        }
                    }
                }
            break;

            case Ads.UnityAds:
                if (!ShowUnity()) {
                    if (!ShowAdColony()) {
                        if (!ShowChartboost()) {
                            Debug.Log("Fail");
                        }
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Each Show* method returns true only if it started an ad. On success it hands the turn to the
    /// next network and restarts the delay.
    /// </summary>
    bool ShowAdColony() {
        if (_adRegular != null) {
            AdColony.Ads.ShowAd(_adRegular);
            _adRegular = null;

            curAdsId = Ads.Chartboost;
            timeToShowAdsDelay = delayBetweenAds;
            return true;
        } else {
            return false;
        }
    }

    bool ShowUnity() {
        if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsDefaultZone)) {
            Advertisement.Show(unityadsDefaultZone);

            curAdsId = Ads.AdColony;
            timeToShowAdsDelay = delayBetweenAds;
            return true;
        } else {
            return false;
        }
    }

    bool ShowChartboost() {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) {
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);

            curAdsId = Ads.UnityAds;
            timeToShowAdsDelay = delayBetweenAds;
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// With no type given, -1 is used, so the reward goes to GarageControllerNew.
    /// </summary>
    public void ShowAdsReward() {
        ShowAdsReward(-1);
    }

    public void ShowAdsReward(int type) {
        // Stored before showing because the reward arrives later through a network callback, and
        // Reward() reads it then. Rewarded ads ignore adsEnabled and the delay.
        rewardType = type;

        switch(curAdsV4VCId) {
            case Ads.AdColony:
                if (!ShowAdColonyReward()) {
                    if (!ShowChartboostReward()) {
                        if (!ShowUnityReward()) {
                            Debug.Log("Fail");
                        }
                    }
                }
            break;
            
            case Ads.Chartboost:
                if (!ShowChartboostReward()) {
                    if (!ShowUnityReward()) {
                        if (!ShowAdColonyReward()) {
                            Debug.Log("Fail");
                        }
                    }
                }
            break;

            case Ads.UnityAds:
                if (!ShowUnityReward()) {
                    if (!ShowAdColonyReward()) {
                        if (!ShowChartboostReward()) {
                            Debug.Log("Fail");
                        }
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Rewarded shows advance only curAdsV4VCId and leave the interstitial countdown untouched.
    /// </summary>
    bool ShowAdColonyReward() {
        if (_adReward != null) {
            AdColony.Ads.ShowAd(_adReward);
            _adReward = null;
            
            curAdsV4VCId = Ads.Chartboost;
            return true;
        } else {
            return false;
        }
    }

    bool ShowUnityReward() {
        if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsZoneV4VC)) {
            // Only rewarded Unity ads pass a result callback, so HandleShowResult sees only these.
            ShowOptions showOptions = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(unityadsZoneV4VC, showOptions);

            curAdsV4VCId = Ads.AdColony;
            return true;
        } else {
            return false;
        }
    }

    bool ShowChartboostReward() {
        if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default)) {
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);

            curAdsV4VCId = Ads.UnityAds;
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Called from the AdColony, Chartboost and Unity completion paths. It uses whichever
    /// GarageControllerNew or Converter is found in the scene. Non-default types also restart the
    /// interstitial delay. The type then falls back to -1, so a later reward without a type goes to
    /// the garage.
    /// </summary>
    void Reward() {
        if (rewardType == -1) {
            FindObjectOfType<GarageControllerNew>().Reward();
        } else {
            FindObjectOfType<Converter>().Reward();
            ResetTimeToShowAds();
        }

        rewardType = -1;
    }

    bool MarketUsingUnityAds() {
        if (market == Market.GooglePlay || market == Market.AppStore) {
            return true;
        } else {
            return false;
        }
    }

    void OnV4VCResult(string zoneId, bool success, string name, int amount) {
        // AdColony reports the reward result here; only a successful one grants it.
        if (success) {
            Reward();
        }
    }
    
    // ChartBoost
    void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
        // Chartboost grants on completion, whatever the location or reward amount.
        Reward();
    }

    // UnityAds
    void HandleShowResult(ShowResult result) {
        // Only Finished grants the reward. On Skipped or Failed, rewardType keeps its value until
        // the next Reward() or ShowAdsReward call.
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Reward();
            break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
            break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
            break;
        }
    }

    void didDismissInterstitial(ChartboostSDK.CBLocation location) {
        // Recaching lets hasInterstitial turn true again for the next ShowChartboost.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    void didDismissRewardedVideo(ChartboostSDK.CBLocation location) {
        // Recaching makes a rewarded video available again for ShowChartboostReward.
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
    }

    void Update() {
        // While ads are disabled the countdown freezes at its current value.
        if (!adsEnabled) {
            return;
        }

        if (timeToShowAdsDelay > 0) {
            timeToShowAdsDelay -= Time.deltaTime;

            // Clamped so the countdown stops at exactly 0.
            if (timeToShowAdsDelay < 0) {
                timeToShowAdsDelay = 0;
            }
        }
    }

    public void DisableAds() {
        adsEnabled = false;
        // Persisted so that Start turns ads off again on later launches.
        PlayerPrefs.SetString("nY9Eo5l", "ssfo75fb");
    }

    /// <summary>
    /// Reward() calls this for non-default reward types, so a regular ad cannot follow right after.
    /// </summary>
    public void ResetTimeToShowAds() {
        timeToShowAdsDelay = delayBetweenAds;
    }
}
