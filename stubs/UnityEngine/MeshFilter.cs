// Stand-in for Unity's engine (UnityEngine.MeshFilter).
namespace UnityEngine;

public class MeshFilter : Component {
    public Mesh mesh { get; set; } = new();
}
