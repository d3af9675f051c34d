/*
 * Destroys its own GameObject on the first physics collision it receives.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour {
	void OnCollisionEnter (Collision collision) {
		Destroy(gameObject);
	}
}
