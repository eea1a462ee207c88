/*
 * Turns the clock hands from a time in hours, and copies that time into the static _t so it
 * carries across scene loads.
 */
using UnityEngine;

public class ClockScript : MonoBehaviour {

	public GameObject hourhand, minutehand;
	public float time;
	public static float _t;

	// Use this for initialization
	void Start () {
		time = _t;
	}

	void LateUpdate () {
		// The hour hand turns once per 12 hours and the minute hand once per hour; 3.5 gives 105°
		// and 180°.
		float h = time / 12.0f;
		float m = (time % 1.0f);
		minutehand.transform.localEulerAngles = new Vector3(0.0f, m*360.0f,0.0f);
		hourhand.transform.localEulerAngles = new Vector3(0.0f, h*360.0f,0.0f);

		_t = time;

	}
}
