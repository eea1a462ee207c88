/*
 * Plays the track whose name matches the loaded scene, swapping the clip only when it differs from
 * the current one. Escape quits the application.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	AudioSource asrc;

	[System.Serializable]
	public struct MusicTrack {
		public string name;
		public AudioClip ac;
	}

	public MusicTrack[] tracks;

	// Use this for initialization
	void Start () {
		asrc = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		foreach(MusicTrack mt in tracks) {
			// When no entry matches the scene name, whatever clip is already playing keeps going.
			if (mt.name == Application.loadedLevelName && asrc.clip != mt.ac) {
				asrc.Stop();
				asrc.clip = mt.ac;
				asrc.Play();
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}

	}
}
