// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements.Advertisement): prints what it shows;
// nothing is fetched from the network.
namespace UnityEngine.Advertisements;

public static class Advertisement {
    static bool initialized;

    // The project's services setting.
    public static string gameId { get; set; }

    // Stand-in only: the viewer skips the next video.
    public static bool skipNext;

    public static void Initialize(string gameId) => initialized = !string.IsNullOrEmpty(gameId);

    public static bool IsReady(string placementId) => initialized;

    public static void Show(string placementId) => Show(placementId, new ShowOptions());

    public static void Show(string placementId, ShowOptions showOptions) {
        ShowResult result = skipNext ? ShowResult.Skipped : ShowResult.Finished;
        skipNext = false;
        System.Console.WriteLine("Unity Ads shows " + placementId + ": " + result);
        showOptions.resultCallback?.Invoke(result);
    }

    internal static void Reset() {
        initialized = false;
        skipNext = false;
        gameId = null;
    }
}
