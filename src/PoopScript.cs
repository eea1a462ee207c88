/*
 * Each click spawns the prefab dist units ahead with a random rotation and counts toward ten. The
 * eleventh click loads scene14_toilet2 instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoopScript : MonoBehaviour {

	public GameObject poopPrefab;

	public Text text;

	public int count;

	public float dist = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			count++;
			text.text = count + "/10";
			// On the eleventh click the display shows 10/10 rather than 11/10, and nothing is
			// spawned.
			if (count == 11) {
				text.text = "10/10";
				Application.LoadLevel("scene14_toilet2");
			} else {
				GameObject.Instantiate(poopPrefab, transform.position + transform.forward * dist, Random.rotation);
			}
		}
	}
}
