// Stand-in for Unity's engine (UnityEngine.SceneManagement.SceneManager).
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager {
    /// <summary>
    /// Destroys every object that DontDestroyOnLoad did not keep; the caller builds the new scene.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex) {
        foreach (GameObject go in GameObject.scene.Where(go => !go.kept).ToList()) {
            Object.DestroyImmediate(go);
        }
    }
}
