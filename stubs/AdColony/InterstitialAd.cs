// Stand-in for the AdColony SDK (AdColony.InterstitialAd): an ad served for one zone.
namespace AdColony;

public class InterstitialAd {
    internal InterstitialAd(string zoneId) => ZoneId = zoneId;

    public string ZoneId { get; }
}
