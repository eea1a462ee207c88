/*
 * Spins its object continuously at rot degrees per second around its own axes.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {

	public Vector3 rot;
	
	void Start () {
		
	}
	
	void Update () {
		transform.Rotate(rot * Time.deltaTime,Space.Self);
	}
}
