// Stand-in for Unity's editor gizmos (UnityEngine.Gizmos): prints what it would draw.
namespace UnityEngine;

public static class Gizmos {
    public static Color color { get; set; } = Color.white;

    public static void DrawSphere(Vector3 center, float radius) => System.Console.WriteLine("Gizmos: " + color + " sphere at " + center);
}
