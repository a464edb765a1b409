using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins hold static state, as Unity does, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests {
    readonly StringWriter printed = new StringWriter();

    public AdsTests() {
        // NewSession runs before SetOut, so this test's capture holds nothing from earlier tests.
        Engine.NewSession();
        Console.SetOut(printed);
        Advertisement.gameId = "1000001";
        // "reward" is GooglePlay's rewarded zone below, so AdColony grants on views of that zone
        // only.
        AdColony.Ads.RewardedZones["reward"] = ("coins", 1);
        new GameObject().AddComponent<GarageControllerNew>().rewardMoney = 100;
        new GameObject().AddComponent<Converter>().rewardMoney = 30;
    }

    // Each market's AdColony app id and zone are the market's name.
    static AdsManager Manager(Market market = Market.GooglePlay, bool adColony = true) {
        AdsManager ads = new GameObject().AddComponent<AdsManager>();
        ads.market = market;
        ads.delayBetweenAds = 5;

        if (adColony) {
            ads.adcolonyAppId_GP = ads.adcolonyZone_GP = "GooglePlay";
            ads.adcolonyAppId_Am = ads.adcolonyZone_Am = "Amazon";
            ads.adcolonyAppId_ios = ads.adcolonyZone_ios = "AppStore";
            // Only GooglePlay gets a rewarded AdColony zone.
            ads.adcolonyZoneV4VC_GP = "reward";
        }
        // A zero-length frame sends Start and delivers the requested AdColony ads without
        // advancing time.
        Engine.Frame(0);
        return ads;
    }

    string Shown() {
        string shown = printed.ToString();
        printed.GetStringBuilder().Clear();
        return shown;
    }

    string Next(AdsManager ads) {
        Engine.Frame(5);
        ads.ShowAds();
        return Shown();
    }

    static int Money() {
        return PlayerPrefs.GetInt(GarageControllerNew.MoneyKey);
    }

    [Fact]
    public void ASecondManagerIsDestroyedAndTheFirstSurvivesASceneLoad() {
        AdsManager first = Manager();
        AdsManager second = new GameObject().AddComponent<AdsManager>();

        // The implicit bool reads false for a destroyed object, so this asserts the second manager
        // was destroyed.
        Assert.False(second);
        SceneManager.LoadScene(1);
        Assert.True(first);
        Assert.Same(first, AdsManager.Instance);
    }

    [Fact]
    public void InterstitialsTakeTurnsAndWaitForTheDelay() {
        AdsManager ads = Manager();

        // Nothing shows before the 5 s delay has passed; after it, the networks take turns:
        // AdColony, Chartboost, Unity Ads, then AdColony again.
        ads.ShowAds();
        Assert.Equal("", Shown());
        Assert.StartsWith("AdColony", Next(ads));
        ads.ShowAds();
        Assert.Equal("", Shown());
        Assert.StartsWith("Chartboost", Next(ads));
        Assert.StartsWith("Unity Ads", Next(ads));
        Assert.StartsWith("AdColony", Next(ads));
    }

    [Fact]
    public void ShowAdsWithANumberShowsThatNetworkDuringTheDelay() {
        AdsManager ads = Manager();

        // The number picks the network (0 Unity Ads, 1 AdColony, 2 Chartboost), and that network
        // shows even though the delay has not passed.
        ads.ShowAds(0);
        Assert.StartsWith("Unity Ads", Shown());
        ads.ShowAds(1);
        Assert.StartsWith("AdColony", Shown());
        ads.ShowAds(2);
        Assert.StartsWith("Chartboost", Shown());
    }

    [Fact]
    public void RewardedVideosPayThroughTheGarageOrTheConverter() {
        AdsManager ads = Manager();

        ads.ShowAdsReward();
        Assert.Equal(100, Money());
        // 100 + 30 = 130, so the index 1 reward pays through the converter.
        ads.ShowAdsReward(1);
        Assert.Equal(130, Money());

        // AdColony's turn comes again before its next ad arrives: the shown one is spent.
        ads.ShowAdsReward();
        Shown();
        ads.ShowAdsReward();
        Assert.StartsWith("Chartboost", Shown());
    }

    [Fact]
    public void TheOptOutHoldsAfterARestart() {
        AdsManager ads = Manager();

        ads.DisableAds();
        Assert.Equal("", Next(ads));
        UnityEngine.Object.DestroyImmediate(ads.gameObject);
        Assert.Equal("", Next(Manager()));
    }

    [Fact]
    public void ANetworkWithNothingReadyFallsThroughInTheCycle() {
        // The Amazon cycle has no Unity Ads turn, so AdColony follows Chartboost.
        AdsManager amazon = Manager(Market.Amazon);

        Assert.StartsWith("AdColony", Next(amazon));
        Assert.StartsWith("Chartboost", Next(amazon));
        Assert.StartsWith("AdColony", Next(amazon));
        UnityEngine.Object.DestroyImmediate(amazon.gameObject);

        // Without AdColony ids, the cycle runs Chartboost, then Unity Ads.
        AdsManager noAdColony = Manager(Market.GooglePlay, false);
        Assert.StartsWith("Chartboost", Next(noAdColony));
        Assert.StartsWith("Unity Ads", Next(noAdColony));
        Assert.StartsWith("Chartboost", Next(noAdColony));
    }

    [Fact]
    public void TheMarketPicksItsOwnAdColonyIds() {
        foreach (Market market in Enum.GetValues<Market>()) {
            AdsManager ads = Manager(market);

            // Trim removes the newline that WriteLine adds.
            Assert.Equal("AdColony shows zone " + market, Next(ads).Trim());
            UnityEngine.Object.DestroyImmediate(ads.gameObject);
        }
    }

    [Fact]
    public void TheConvertersPrizeRestartsTheDelayAndTheGaragesDoesNot() {
        AdsManager ads = Manager();
        // This frame first lets the delay pass.
        Engine.Frame(5);

        ads.ShowAdsReward();
        Shown();
        ads.ShowAds();
        // The interstitial still shows after the garage's prize; after the converter's prize
        // below, it does not.
        Assert.NotEqual("", Shown());

        Engine.Frame(5);
        ads.ShowAdsReward(1);
        Shown();
        ads.ShowAds();
        Assert.Equal("", Shown());
    }

    [Fact]
    public void ASkippedUnityAdsVideoGrantsNothing() {
        AdsManager ads = Manager(Market.GooglePlay, false);

        ads.ShowAdsReward();
        Advertisement.skipNext = true;
        ads.ShowAdsReward();
        // The skipped Unity Ads view pays nothing, so two calls leave 100; two more finished views
        // bring the money to 300.
        Assert.Equal(100, Money());
        ads.ShowAdsReward();
        ads.ShowAdsReward();
        Assert.Equal(300, Money());
        Assert.Contains("rewardedVideo: Finished", Shown());
    }
}
