// Stand-in for the Unity engine's own loop, which has no public API in Unity: the example and the
// tests call it to run frames, the editor's gizmo pass and a fresh play session.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;

namespace UnityEngine;

public static class Engine {
    /// <summary>
    /// One frame: Start once before a behaviour's first Update, then Update, on live, active objects;
    /// then the AdColony ads requested arrive.
    /// </summary>
    public static void Frame(float seconds) {
        Time.deltaTime = seconds;

        foreach (MonoBehaviour behaviour in Behaviours()) {
            if (behaviour && !behaviour.started) {
                behaviour.started = true;
                behaviour.Send("Start");
            }
        }
        foreach (MonoBehaviour behaviour in Behaviours()) {
            if (behaviour) {
                behaviour.Send("Update");
            }
        }
        AdColony.Ads.Deliver();
    }

    public static void DrawGizmos() {
        foreach (MonoBehaviour behaviour in Behaviours()) {
            behaviour.Send("OnDrawGizmos");
        }
    }

    /// <summary>
    /// Clears the scene, PlayerPrefs and the networks' state, as a first start on a new device.
    /// </summary>
    public static void NewSession() {
        foreach (GameObject go in GameObject.scene.ToList()) {
            Object.DestroyImmediate(go);
        }
        PlayerPrefs.DeleteAll();
        Advertisement.Reset();
        AdColony.Ads.Reset();
        ChartboostSDK.Chartboost.Reset();
    }

    static List<MonoBehaviour> Behaviours() => GameObject.ActiveComponents().OfType<MonoBehaviour>().ToList();
}
