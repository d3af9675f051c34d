/*
 * Keeps its GameObject alive across scene loads from the moment it awakes.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
