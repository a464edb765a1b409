/*
 * Holds a car's door and seat references, and keeps the car's handbrake at 1 every frame while its
 * control buttons are hidden.
 */
using UnityEngine;

public class CarComponents : MonoBehaviour {
    public Transform doorTrigger;
    public Transform seatPoint, seatPoint2;
    public Transform door;
    public Transform openDoorPoint;

    public GameObject controllerButtons;

    RCC_CarControllerV3 car;

    void Start() {
        car = GetComponent<RCC_CarControllerV3>();
    }

    void Update() {
        if (!controllerButtons.activeSelf) {
            // Fetched again here in case Start has not yet run or found the controller.
            if (!car) {
                car = GetComponent<RCC_CarControllerV3>();
            }
            car.handbrakeInput = 1;
        }
    }
}
