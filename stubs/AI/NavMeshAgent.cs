// Stand-in for Unity's navmesh (UnityEngine.AI.NavMeshAgent): moves straight to its destination at
// its speed, frame by frame.
namespace UnityEngine.AI;

public class NavMeshAgent : MonoBehaviour {
    public float speed = 3.5f;

    Vector3 destination;
    bool moving;

    /// <summary>
    /// This stub always returns true; Unity's Warp returns false off the navmesh.
    /// </summary>
    public bool Warp(Vector3 newPosition) {
        transform.position = newPosition;
        moving = false;
        return true;
    }

    public bool SetDestination(Vector3 target) {
        destination = target;
        moving = true;
        return true;
    }

    void Update() {
        if (!moving) {
            return;
        }
        Vector3 way = destination - transform.position;
        float step = speed * Time.deltaTime;

        if (way.magnitude <= step) {
            transform.position = destination;
            moving = false;
        } else {
            transform.position = transform.position + way.normalized * step;
        }
    }
}
