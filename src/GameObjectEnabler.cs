/*
 * On Trigger, activates one object and deactivates another; either may be left null.
 */
using UnityEngine;

public class GameObjectEnabler : MonoBehaviour {

	public GameObject toEnable;
	public GameObject toDisable;

	public void Trigger() {
		// Clearing the tag stops RayCaster from treating this object as clickable again.
		gameObject.tag = "Untagged";
		if (toEnable != null) {
			toEnable.SetActive(true);
		}

		if (toDisable != null) {
			toDisable.SetActive(false);
		}
	}

}
