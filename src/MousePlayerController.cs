/// <summary>
/// Built the same way as the keyboard controller but for mouse input: a single Default state with
/// no transitions runs the mouse input action and is selected right after it is added.
/// </summary>
public class MousePlayerController : AbstractPlayerController {
    #region Constructor
    public MousePlayerController() {
    }
    #endregion

    protected override void SetControllerType() {
        _controllerType = PlayerControllerType.Mouse;
    }

    #region methods
    protected override void InitStateMachine() {
        IState mouseState = PlayerControllerState.Create(PlayerControllerStateType.Default, this);
        mouseState.actionPlayer.AddAction(PlayerControllerMouseInputAction.Create(this));
        AddState(mouseState);

        // start in this state
        SetState(mouseState.Name);
    }
    #endregion
}
