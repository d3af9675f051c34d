/// <summary>
/// A player steered from the keyboard: one Default state with no transitions runs the key input
/// action, and the machine is set to that state as soon as it is built.
/// </summary>
public class KeyboardPlayerController : AbstractPlayerController {
    #region Constructor
    public KeyboardPlayerController() {
    }
    #endregion

    protected override void SetControllerType() {
        _controllerType = PlayerControllerType.Keyboard;
    }

    #region methods
    protected override void InitStateMachine() {
        IState keyboardState = PlayerControllerState.Create(PlayerControllerStateType.Default, this);
        keyboardState.actionPlayer.AddAction(PlayerControllerKeyInputAction.Create(this));
        AddState(keyboardState);

        // start in this state
        SetState(keyboardState.Name);
    }
    #endregion
}
