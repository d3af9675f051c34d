/// <summary>
/// Has the player's animator make the named move at once, "Attack", "Duck", "Stand" or "Taunt", and
/// ends.
/// </summary>
public class PlayerControllerAnimAction : AbstractAction {
    private NPCPlayerController _playerController;
    private string _animName;
    
    public PlayerControllerAnimAction() {
    }
    #region AbstractAction
    /// <summary>
    /// Reaches the animator through the controller's container; a null animator, or a name other
    /// than the four cases, plays no move, yet the action still ends.
    /// </summary>
    protected override void OnStart() {
        AbstractPlayerAnimator playerAnimator = _playerController.playerAnimator;
        
        if (playerAnimator != null) {
            switch (_animName) {
            case "Attack":
                playerAnimator.Attack();
                break;
            case "Duck":
                playerAnimator.Duck();
                break;
            case "Stand":
                playerAnimator.Stand();
                break;
            case "Taunt":
                playerAnimator.Taunt();
                break;
            }
        }
        
        // Stopping inside OnStart ends the action as soon as the move is triggered, not when the
        // animation finishes.
        Stop();
    }
	
	protected override void OnDestroy() {
		_playerController = null;
	}
    #endregion
    #region methodsStatic
    /// <summary>
    /// The public constructor leaves both fields unset, so actions are built here; OnStart reads
    /// the controller without a null check.
    /// </summary>
    public static PlayerControllerAnimAction Create(NPCPlayerController playerController, string animName) {
        PlayerControllerAnimAction action = new PlayerControllerAnimAction();
        action._playerController = playerController;
        action._animName = animName;
        return action;
    }
    #endregion
}
