/*
 * Holds a state until the player's model is on screen. OnStart caches the first
 * SkinnedMeshRenderer found under the player container. Each physics step then stops the action
 * once that renderer is visible to any camera, or at once when none was found.
 */
using UnityEngine;

public class PlayerControllerWaitVisibleAction : AbstractAction {
    private NPCPlayerController _playerController;
	private SkinnedMeshRenderer _skinnedMeshRenderer;
	
    public PlayerControllerWaitVisibleAction() {
    }
    #region AbstractAction
    protected override void OnStart() {
		_skinnedMeshRenderer = _playerController.playerContainer.GetComponentInChildren<SkinnedMeshRenderer>();
    }
    
    protected override void OnFixedUpdate() {
		if (_skinnedMeshRenderer == null) {
			Stop();
		} else if(_skinnedMeshRenderer.isVisible) {
			Stop();
		}
    }
	
	protected override void OnDestroy() {
		_playerController = null;
		_skinnedMeshRenderer = null;
	}
    #endregion
    #region methodsStatic
    public static PlayerControllerWaitVisibleAction Create(NPCPlayerController playerController) {
        PlayerControllerWaitVisibleAction action = new PlayerControllerWaitVisibleAction();
        action._playerController = playerController;
        return action;
    }
    #endregion
}
