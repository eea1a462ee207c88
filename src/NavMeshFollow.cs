using UnityEngine;

public class NavMeshFollow : MonoBehaviour {

	public GameObject player;

	public float minDist = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only re-paths when farther than minDist, so the agent stops short of the player.
		if ((transform.position - player.transform.position).magnitude > minDist) {
			GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(player.transform.position);
		}
	}
}
