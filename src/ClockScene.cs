/*
 * Animates a clock between two times in a transition scene, then loads the target scene. LoadLevel
 * stores the endpoints in statics before switching, because the new scene's instance reads them in
 * Update.
 */
using UnityEngine;

public class ClockScene : MonoBehaviour {

	static float startTime;
	static float endTime;
	static float duration;
	static string targetScene;

	public ClockScript cs;
	
	public static void LoadLevel(float _endTime, string _targetScene, float _duration = 2.0f) {
		startTime = ClockScript._t;
		endTime = _endTime;
		duration = _duration;
		targetScene = _targetScene;
		Application.LoadLevel ("ClockScene");
	}

	// Update is called once per frame
	void Update () {
		// The fraction runs from 0 to 1 over duration seconds; with duration 2, at 1 second the
		// clock shows the midpoint.
		cs.time = Mathf.Lerp (startTime, endTime, Time.timeSinceLevelLoad/duration);
		if (Time.timeSinceLevelLoad > duration) {
			cs.time = endTime;
			ClockScript._t = endTime;
			Application.LoadLevel(targetScene);
		}
	}
}
