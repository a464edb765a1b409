/// <summary>
/// The networks in the order AdsManager takes them: the first ad of each kind goes to AdColony.
/// </summary>
public enum Ads {
    AdColony,
    Chartboost,
    UnityAds
}
