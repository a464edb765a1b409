// Stand-in for the Realistic Car Controller asset (paid, not served): only the handbrake input that
// the scripts set; nothing drives the car.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
    public float handbrakeInput;
}
