/*
 * Swaps the closed door for its opened version on the first Trigger call only; later calls return
 * at once.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour {

	public GameObject openedDoor;
	bool triggered;
	public void Trigger() {
		if (triggered) return;

		transform.RotateAround(Vector3.up, 90.0f);
		triggered = true;
		openedDoor.SetActive(true);
		gameObject.SetActive(false);
	}
}
