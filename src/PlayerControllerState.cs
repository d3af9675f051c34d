/// <summary>
/// A State that also carries the controller it belongs to. Create names the state with the type's
/// string, such as "Moving", which is the same string the controllers pass as a transition target,
/// so targets and names match.
/// </summary>
public class PlayerControllerState : State {
	#region instance variables
    protected AbstractPlayerController _playerController;
	#endregion
    #region Constructor
    public PlayerControllerState() {
    }
    #endregion
    #region properties
    public AbstractPlayerController playerController {
        get { return _playerController; }
        set { _playerController = value; }
    }
	#endregion
    #region methodsStatic
    public static PlayerControllerState Create(PlayerControllerStateType type, AbstractPlayerController playerController) {
        PlayerControllerState state = new PlayerControllerState();
        state._name = type.ToString();
        state.playerController = playerController;
        return state;
    }
    #endregion
}
