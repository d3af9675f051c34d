using UnityEngine;

/// <summary>
/// An NPC's body: each move sets a parameter or trigger of the Unity Animator that plays it.
/// </summary>
public class AvatarPlayerAnimator : AbstractPlayerAnimator {
    private Animator animator;
    
    protected override void SetAnimatorType() {
        _playerAnimatorType = PlayerAnimatorType.Avatar;
    }
    
    protected override void Awake() {
        animator = GetComponentInChildren<Animator>();
        base.Awake();
    }
    
    protected override void OnStateChange(PlayerAnimatorStateType stateType) {
        if (animator == null) {
            return;
        }
        // Parameter and trigger names must match the Animator controller.
        animator.SetBool("isDucking", stateType == PlayerAnimatorStateType.Ducking);
        animator.SetBool("isDown", stateType == PlayerAnimatorStateType.Down);
        
        if (stateType == PlayerAnimatorStateType.Attacking || stateType == PlayerAnimatorStateType.Taunting || stateType == PlayerAnimatorStateType.HitReacting) {
            animator.SetTrigger(stateType.ToString());
        }
    }
}
