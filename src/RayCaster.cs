/*
 * Casts a ray forward each frame. When it hits a collider tagged clickable, the crosshair turns
 * red and a click sends Trigger to that object; otherwise the crosshair stays translucent white.
 */
using UnityEngine;
using UnityEngine.UI;

public class RayCaster : MonoBehaviour {

	public RawImage ri;

	public float range = 10.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray r = new Ray(transform.position, transform.forward);
		RaycastHit rh;
		// -1 ^ 260 clears bits 2 and 8 from the all-layers mask, so the ray skips layers 2 and 8.
		if (Physics.Raycast(r, out rh, range, -1 ^ 260) && rh.collider.tag == "clickable") {
			ri.color = Color.red;
			Debug.DrawLine(r.origin, r.origin + r.direction.normalized * rh.distance, Color.yellow);
			if (Input.GetMouseButtonDown(0)) {
				rh.collider.SendMessage("Trigger");
			}
		} else {
			Debug.DrawLine (r.origin, r.origin + r.direction.normalized * range, Color.cyan);
			ri.color = new Color(1,1,1,0.407f);
		}
	}
}
