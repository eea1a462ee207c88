/*
 * On Trigger, loads the scene named by TargetScene.
 */
using UnityEngine;

public class SceneTargetter : MonoBehaviour {

	public string TargetScene;

	public void Trigger () {
		Application.LoadLevel (TargetScene);
	}
}
