// Stand-in for Unity's engine (UnityEngine.Vector3).
using System;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 right => new Vector3(1, 0, 0);

    public float magnitude => MathF.Sqrt(Dot(this, this));

    /// <summary>
    /// As in Unity, a vector too short to have a direction normalizes to zero.
    /// </summary>
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 Project(Vector3 vector, Vector3 onNormal) {
        float square = Dot(onNormal, onNormal);
        // Gives zero below a squared length of 1e-10 in this stub; Unity's cutoff is
        // Mathf.Epsilon, far smaller.
        return square < 1e-10f ? new Vector3() : onNormal * (Dot(vector, onNormal) / square);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
}
