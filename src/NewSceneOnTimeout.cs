/*
 * Counts timeout down each frame and shows the remaining seconds. When it expires it loads
 * targetLevel, either directly or through the clock transition advanced by clockdiff hours.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewSceneOnTimeout : MonoBehaviour {

	public Text t;
	public string targetLevel;

	public bool clock;
	public float clockdiff;

	public float timeout = 5.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timeout -= Time.deltaTime;
		// The value is clamped so the display never goes negative.
		t.text = "" + Mathf.Max (timeout, 0);
		if (timeout < 0.0f) {
			if (clock) {
				ClockScene.LoadLevel(ClockScript._t + clockdiff, targetLevel);
			} else {
				Application.LoadLevel(targetLevel);	
			}
		}
	}
}
