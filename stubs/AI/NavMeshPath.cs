// Stand-in for Unity's navmesh (UnityEngine.AI.NavMeshPath).
namespace UnityEngine.AI;

public class NavMeshPath {
    public Vector3[] corners { get; internal set; } = new Vector3[0];
}
