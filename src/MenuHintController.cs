/*
 * Shows a hint through the animator bool "isShowing" once hintDelay seconds pass without a Hide
 * call, and hides it again on Hide.
 */
using UnityEngine;

public class MenuHintController : MonoBehaviour {
	public float hintDelay = 5.0F;
	private float elapsedHintTime;

	private Animator animator;

	private bool isShowing;

	// Use this for initialization
	void Start () {
		this.animator = GetComponent<Animator> ();

		elapsedHintTime = 0;
	}

	void FixedUpdate() {
		if (!this.isShowing) {
			// Counted only while hidden; Show resets it to zero.
			this.elapsedHintTime += Time.deltaTime;
			
			if (this.elapsedHintTime >= this.hintDelay) {
				this.Show();
			}
		}
	}

	public void Show() {
		if (this.isShowing) {
			return;
		}

		this.isShowing = true;
		this.elapsedHintTime = 0;

		this.animator.SetBool ("isShowing", this.isShowing);
	}


	public void Hide() {
		// The timer resets even when the hint is already hidden, so each Hide call, such as each
		// carousel move, restarts the full delay.
		this.elapsedHintTime = 0;

		if (!this.isShowing) {
			return;
		}
		
		this.isShowing = false;

		this.animator.SetBool ("isShowing", this.isShowing);
	}

	void OnDestroy() {
		this.animator = null;
	}
	
}
