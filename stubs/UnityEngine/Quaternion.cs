// Stand-in for Unity's engine (UnityEngine.Quaternion).
namespace UnityEngine;

public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    /// <summary>
    /// The shortest turn from one direction to the other; opposite directions turn half a turn about
    /// an axis at right angles to the first and to right.
    /// </summary>
    public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
        Vector3 from = fromDirection.normalized;
        Vector3 to = toDirection.normalized;
        float dot = Vector3.Dot(from, to);

        if (dot < -0.99999f) {
            Vector3 axis = Vector3.Cross(from, Vector3.right).normalized;
            return new Quaternion(axis.x, axis.y, axis.z, 0);
        }
        Vector3 cross = Vector3.Cross(from, to);
        float length = System.MathF.Sqrt(Vector3.Dot(cross, cross) + (1 + dot) * (1 + dot));
        return new Quaternion(cross.x / length, cross.y / length, cross.z / length, (1 + dot) / length);
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point) {
        Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
        Vector3 t = Vector3.Cross(axis, point) * 2;
        return point + t * rotation.w + Vector3.Cross(axis, t);
    }
}
