// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements.ShowResult).
namespace UnityEngine.Advertisements;

public enum ShowResult {
    Failed,
    Skipped,
    Finished
}
