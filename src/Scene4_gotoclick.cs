/*
 * On Trigger, advances the clock seven hours through the transition to scene5.
 */
using UnityEngine;

public class Scene4_gotoclick : MonoBehaviour {

	public void Trigger() {
		ClockScene.LoadLevel (ClockScript._t + 7.0f, "scene5", 2.0f);
	}
}
