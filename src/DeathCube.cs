/*
 * Reloads the current scene when anything enters its trigger.
 */
using UnityEngine;

public class DeathCube : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		Application.LoadLevel (Application.loadedLevel);
	}
}
