// Stand-in for Unity's engine (UnityEngine.Transform).
namespace UnityEngine;

public class Transform : Component {
    public Vector3 position;
}
