/*
 * Swaps the target's mesh on the first Jump press or click after load. On the second press it
 * loads scene15 if all four warp zones have fired, otherwise scene13.
 */
using UnityEngine;

public class FaceChangeScript : MonoBehaviour {

	public Mesh otherFace;

	public GameObject target;

	int index;
	// Use this for initialization
	bool done;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (done) return;
		if (Time.timeSinceLevelLoad > 0.1f) {
			if (Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0)) {
				index++;
				// index reaches 2 only on the second press, so the mesh swap happens on the first
				// press alone.
				if (index == 2) {
					if (GlobalState.triggered == 4) {
						Application.LoadLevel("scene15");
					} else {
						Application.LoadLevel("scene13");
					}
					return;
				} else {
					// swap
					target.GetComponent<MeshFilter>().sharedMesh = otherFace;
				}
			}
		}
	}
}
