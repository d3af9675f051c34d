/*
 * Drives a fade through the Animator's isFadedIn bool; isFading stays true until the current state
 * on layer 0 reaches normalized time 1.
 */
using UnityEngine;

public class CameraFadeController : MonoBehaviour {
	
	private Animator animator;
	
	public bool isFading{
		get{ return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f; }
	}
	
	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
	}
	
	public void fadeOut(){
		animator.SetBool("isFadedIn", false);
	}
	
	public void fadeIn(){
		animator.SetBool("isFadedIn", true);
	}
}
