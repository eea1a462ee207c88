using UnityEngine;

public class WobblePosition : MonoBehaviour {

	public float amount = 1.0f;
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Distinct second coordinates give each axis an independent noise curve; values lie
		// roughly in 0 to 1.
		float x = Mathf.PerlinNoise (speed * Time.timeSinceLevelLoad, 0.0f);
		float y = Mathf.PerlinNoise (speed * Time.timeSinceLevelLoad, 14123.123f);
		float z = Mathf.PerlinNoise (speed * Time.timeSinceLevelLoad, 41.412f);
		transform.localPosition = new Vector3 (x, y, z) * amount;

	}
}
