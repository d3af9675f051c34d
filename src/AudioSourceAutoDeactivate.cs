/*
 * Deactivates its GameObject each frame once its AudioSource is no longer playing.
 */
using UnityEngine;

public class AudioSourceAutoDeactivate : MonoBehaviour {
	private AudioSource audioSource;
	
	void Awake () {
		audioSource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!audioSource.isPlaying) {
			gameObject.SetActive(false);
		}
	}
	
	void OnDestroy () {
		audioSource = null;
	}
}
