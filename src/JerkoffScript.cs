/*
 * Counts presses, toggling between two objects on each one and showing progress out of 20. The
 * 21st press loads targetScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class JerkoffScript : MonoBehaviour {

	public GameObject low;
	public GameObject high;

	public Text text;

	int index;

	public string targetScene = "scene14_sink3";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeSinceLevelLoad > 0.1f) {
			if (Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0)) {
				index++;
				low.SetActive(index % 2 == 0);
				high.SetActive(index % 2 == 1);
				// The display is capped, so the 21st press still shows 20/20.
				text.text = Mathf.Min(index, 20) + "/20";
			}
		}
		if (index == 21) {
			Application.LoadLevel(targetScene);
		}
	}
}
