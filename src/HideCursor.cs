using UnityEngine;

public class HideCursor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Survives scene loads so the cursor stays hidden in every scene.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		Cursor.visible = false;
	}
}
