using UnityEngine;

/// <summary>
/// Readies a computer player: one with no enemies takes the local player, who lives in the first
/// scene and so can't be referenced by a level's scene.
/// </summary>
public class PlayerControllerNPCInitAction : AbstractAction {
    private NPCPlayerController _playerController;
    
    public PlayerControllerNPCInitAction() {
    }
    #region AbstractAction
    protected override void OnStart() {
        AbstractPlayerContainer playerContainer = _playerController.playerContainer;
        
        if (playerContainer.enemies.Count == 0 && GameManager.Instance != null && GameManager.Instance.localPlayerContainer != null) {
            playerContainer.enemies.Add(GameManager.Instance.localPlayerContainer);
        }
        
        Stop();
    }
	
	protected override void OnDestroy() {
		_playerController = null;
	}
    #endregion
    #region methodsStatic
    public static PlayerControllerNPCInitAction Create(NPCPlayerController playerController) {
        PlayerControllerNPCInitAction action = new PlayerControllerNPCInitAction();
        action._playerController = playerController;
        return action;
    }
    #endregion
}
