/*
 * Keeps a nav-mesh agent tied to a car. It warps onto the car once, then walks toward it when
 * setDest is set, or otherwise snaps onto it.
 */
using UnityEngine;
using UnityEngine.AI;

public class CarNavMesh : MonoBehaviour {
    public Transform car;

    NavMeshAgent agent;
    public bool setDest;
    bool warped;

    void Start () {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update () {
        if (!car) { return; }
        
        if (!warped) {
            warped = true;
            // The warp puts the agent on the nav mesh at the car's position before any path is
            // used.
            agent.Warp(car.position);
        }

        if (setDest) {
            agent.SetDestination(car.position);
        } else {
            transform.position = car.position;
        }
    }
}
