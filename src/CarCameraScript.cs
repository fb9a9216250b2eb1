using UnityEngine;

public class CarCameraScript : MonoBehaviour {

	// Set by PickACar to the car the player drives.
	public Transform car;
	public Vector3 offset = new Vector3(0, 5, -10);

	// Follows after the car has moved this frame, keeping the same offset from it.
	void LateUpdate () {
		transform.position = car.position + offset;
	}
}
