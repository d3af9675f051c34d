using UnityEngine;

/// <summary>
/// Reads the keyboard axes every frame and forwards them to the player animator as translate and
/// rotate vectors plus attack and duck commands.
/// </summary>
public class PlayerControllerKeyInputAction : AbstractAction {
    private AbstractPlayerController _playerController;
	private bool isFire2ButtonDown;
    
    public PlayerControllerKeyInputAction() {
    }
    
	protected override void OnDestroy() {
		_playerController = null;
	}
	
    protected override void OnUpdate() {
	    // Translate directly on z plane...
        Vector3 translateVector = Vector3.zero;
        translateVector.z = Input.GetAxis("Vertical");
	    
		// only move forward.....
        if(translateVector.z < 0.0f) {
        	translateVector.z = 0f;
        } else {
        	translateVector.z = -translateVector.z;
		}
	    
        _playerController.playerAnimator.SetTranslateVector(translateVector);

	    // rotate key around x
        Vector3 rotateVector = Vector3.zero;
        rotateVector.y = Input.GetAxis("Horizontal");
        _playerController.playerAnimator.SetRotateVector(rotateVector);

		bool fire1Pressed = Input.GetButtonDown("Fire1");
	    // attack
	    if (fire1Pressed) {
		    _playerController.playerAnimator.Attack();
			// An attack clears the ducking flag without calling Stand, so the animator alone
			// decides how attack leaves a duck.
			isFire2ButtonDown = false;
		}

		// if we are standing (not holding fire2)
		if (isFire2ButtonDown) {
			// if we then release fire2, uncrouch
			bool fire2ButtonUp = Input.GetButtonUp("Fire2");
			if (fire2ButtonUp) {
				_playerController.playerAnimator.Stand();
				isFire2ButtonDown = false;
			}
		// if we are standing and press fire2, crouch
		} else {
			// Fire2 acts as a hold: the press ducks, and only the matching release stands again.
			isFire2ButtonDown = Input.GetButtonDown("Fire2");
			if (isFire2ButtonDown) {
				_playerController.playerAnimator.Duck();
			}
		}
    }
    
    public static PlayerControllerKeyInputAction Create(AbstractPlayerController playerController) {
        PlayerControllerKeyInputAction action = new PlayerControllerKeyInputAction();
        action._playerController = playerController;
        
        return action;
    }
}
