using UnityEngine;

public class TitleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Returning to the title clears all found warp zones for a fresh run.
		GlobalState.Reset();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Jump")) {
			Application.LoadLevel("Scene1");
		}
	}
}
