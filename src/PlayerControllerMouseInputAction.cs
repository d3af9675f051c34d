/*
 * Turns mouse motion into a rotate vector each frame: vertical motion fills x and horizontal
 * motion fills y, each scaled by 2, and any key or mouse button pressed this frame starts an
 * attack.
 */
using UnityEngine;

public class PlayerControllerMouseInputAction : AbstractAction {
	private float sensitivityX = 2f;
	private float sensitivityY = 2f;
    private AbstractPlayerController _playerController;
    
    public PlayerControllerMouseInputAction() {
    }
    
	protected override void OnDestroy() {
		_playerController = null;
	}
	
    protected override void OnUpdate() {
        Vector3 rotateVector = Vector3.zero;
        // For example, a Mouse Y delta of 0.5 gives rotateVector.x = 1.
        rotateVector.x = Input.GetAxis("Mouse Y") * sensitivityX;
        rotateVector.y = Input.GetAxis("Mouse X") * sensitivityY;
	    
        _playerController.playerAnimator.SetRotateVector(rotateVector);

		if(Input.anyKeyDown)
			_playerController.playerAnimator.Attack();
    }
    
    public static PlayerControllerMouseInputAction Create(AbstractPlayerController playerController) {
        PlayerControllerMouseInputAction action = new PlayerControllerMouseInputAction();
        action._playerController = playerController;
        
        return action;
    }
}
