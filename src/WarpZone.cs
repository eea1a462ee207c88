/*
 * Each of four warp zones fires once per run. Entering one records it in GlobalState, rewinds the
 * clock by a zone-specific amount and loads that zone's scene. Zones that have already fired hide
 * themselves on load.
 */
using UnityEngine;

public class WarpZone : MonoBehaviour {

	/// <summary>
	/// Must be 0 to 3, because triggeredPart has four entries.
	/// </summary>
	public int warpzone;
	// Use this for initialization
	void Start () {
		if (GlobalState.triggeredPart [warpzone] == 1) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c) {
		if (GlobalState.triggeredPart [warpzone] == 0) {
			GlobalState.triggered++;
			GlobalState.triggeredPart[warpzone] = 1;
		} else {
			// Reached only if the zone is entered again before the scene changes.
			Debug.LogError("EEK");
			return;
		}

		switch(warpzone) {
		case 0:
			ClockScene.LoadLevel(ClockScript._t-1.0f, "scene14_sink1");
			break;
		case 1:
			ClockScene.LoadLevel(ClockScript._t-0.5f, "scene14_tub1");
			break;
		case 2:
			ClockScene.LoadLevel(ClockScript._t-24.0f, "scene14_door1");
			break;
		case 3:
			ClockScene.LoadLevel(ClockScript._t-2.0f, "scene14_toilet1");
			break;
		}
	}
}
