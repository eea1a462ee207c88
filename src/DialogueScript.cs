/*
 * Shows one line of dialogue at a time, advancing on each Jump press or click. After the last line
 * it leaves through the clock transition, through scene15 when all four warp zones were triggered,
 * or straight to nextScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueScript : MonoBehaviour {

	public string[] dialogue;
	public Text t;

	public string nextScene;

	public bool clock;
	public float clockdiff;

	int index;

	public bool potentiallyultimate;

	// Use this for initialization
	bool done;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (done) return;
		// Presses in the first 0.1 seconds after the scene loads are ignored.
		if (Time.timeSinceLevelLoad > 0.1f) {
			if (Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0)) {
				index++;
				if (index == dialogue.Length) {
					done = true;
					if (clock) {
						ClockScene.LoadLevel(ClockScript._t+clockdiff, nextScene);
					} else if (potentiallyultimate) {
						if (GlobalState.triggered == 4) {
							Application.LoadLevel("scene15");
						} else {
							Application.LoadLevel(nextScene);
						}
					} else {
						Application.LoadLevel(nextScene);
					}
					// Returning here avoids indexing dialogue at its own length.
					return;
				}
			}
		}

		t.text = dialogue [index];
	}
}
