/*
 * Blocks until the player's animator enters a given state. Create stores the target type's string,
 * and every frame the animator's current state name is compared with it; a match stops the action.
 * While the controller has no animator the check is skipped and the action keeps running.
 */
using UnityEngine;

public class PlayerControllerWatchAnimStateAction : AbstractAction {
    private NPCPlayerController _playerController;
    private string _targetStateName;
    
    public PlayerControllerWatchAnimStateAction() {
    }
    #region AbstractAction
    protected override void OnUpdate() {
		if (_playerController.playerAnimator != null) {
		    if(_playerController.playerAnimator.currentState.Name == _targetStateName) {
			    Stop();
            }
		}
	}
	
	protected override void OnDestroy() {
		_playerController = null;
	}
    #endregion
	
    #region methodsStatic
    public static PlayerControllerWatchAnimStateAction Create(NPCPlayerController playerController, PlayerAnimatorStateType targetStateType) {
        PlayerControllerWatchAnimStateAction action = new PlayerControllerWatchAnimStateAction();
        action._playerController = playerController;
        action._targetStateName = targetStateType.ToString();
        return action;
    }
    #endregion
}
