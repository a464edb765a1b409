/// <summary>
/// The store a build is made for; it picks AdColony's ids, and Amazon builds show no Unity Ads.
/// </summary>
public enum Market {
    GooglePlay,
    Amazon,
    AppStore
}
