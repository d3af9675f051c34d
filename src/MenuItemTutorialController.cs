/*
 * When something collides with this object, it hides all its children and disables its own
 * collider, then shows them again after reactivationDelay seconds of fixed updates.
 */
using UnityEngine;

public class MenuItemTutorialController : MonoBehaviour {
	public float reactivationDelay = 10.0F;
	private float elapsedTime;

	private bool isChildrenActive = true;

	void FixedUpdate() {
		if (!this.isChildrenActive) {
			this.elapsedTime += Time.deltaTime;

			if (this.elapsedTime >= this.reactivationDelay) {
				this.SetChildrenActive(true);
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		this.SetChildrenActive(false);

		this.elapsedTime = 0;
	}

	private void SetChildrenActive(bool value) {
		this.isChildrenActive = value;
		
		foreach (Transform child in transform) {
			child.gameObject.SetActive(value);
		}

		// Disabling the collider stops new collisions from resetting elapsedTime while hidden; a
		// Collider on this object is required.
		Collider collider = gameObject.GetComponent<Collider> ();
		collider.enabled = value;
	}
}
