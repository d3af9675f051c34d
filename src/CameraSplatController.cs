/*
 * Plays a splat effect by firing the Animator's showSplat trigger, using the Animator fetched in
 * Awake.
 */
using UnityEngine;

public class CameraSplatController : MonoBehaviour {
	
	private Animator animator;
	
	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
	}
	
	public void ShowSplat(){
		animator.SetTrigger("showSplat");
	}
}
