// Stand-in for Unity's engine (UnityEngine.Time): Engine.Frame sets the frame's length.
namespace UnityEngine;

public static class Time {
    public static float deltaTime { get; internal set; }
}
