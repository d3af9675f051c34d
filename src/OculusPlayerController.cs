/// <summary>
/// It starts in Sleeping, which has no actions of its own; an AwakenRequest moves it to Default,
/// where the input action is added, and a SleepRequest sends it back. Both states are added before
/// SetState selects Sleeping by name.
/// </summary>
public class OculusPlayerController : AbstractPlayerController {
    #region Constructor
    public OculusPlayerController() {
    }
    #endregion

    protected override void SetControllerType() {
        _controllerType = PlayerControllerType.Oculus;
    }
	
    #region methods
    protected override void InitStateMachine() {
		IState defaultState = PlayerControllerState.Create(PlayerControllerStateType.Default, this);
        defaultState.AddTransition(
            PlayerControllerStateEventType.SleepRequest.ToString(),
            PlayerControllerStateType.Sleeping.ToString()
        );
		defaultState.actionPlayer.AddAction(PlayerControllerOculusInputAction.Create(this));
        AddState(defaultState);
		
        IState sleepState = PlayerControllerState.Create(PlayerControllerStateType.Sleeping, this);
        sleepState.AddTransition(
            PlayerControllerStateEventType.AwakenRequest.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
        AddState(sleepState);

		// start in sleep state
        SetState(sleepState.Name);

    }
    #endregion
}
