/*
 * While the action runs, each touchpad gesture becomes a move of the controller's animator, and
 * left or right swipes do nothing. OnStart makes sure the touchpad helper exists, then subscribes
 * to the static touch event; OnStop and OnDestroy both unsubscribe, so no touch reaches a stopped
 * or destroyed action.
 */
using System;

/// <summary>
/// Reads the headset's touchpad while it runs: a single tap throws, a swipe down ducks and a swipe up
/// stands. Looking around is the headset's own.
/// </summary>
public class PlayerControllerOculusInputAction : AbstractAction {
    private AbstractPlayerController _playerController;
    
    public PlayerControllerOculusInputAction() {
    }
    
    protected override void OnStart() {
        // Without the helper nothing drives TouchpadManager.Update, so no touches would arrive;
        // repeat calls make no second helper.
        TouchpadManager.Create();
        TouchpadManager.TouchHandler += HandleTouchHandler;
    }
    
    protected override void OnStop() {
        TouchpadManager.TouchHandler -= HandleTouchHandler;
    }
    
	protected override void OnDestroy() {
        // Removing a handler that is not subscribed changes nothing, so destroying after a stop is
        // fine.
        TouchpadManager.TouchHandler -= HandleTouchHandler;
		_playerController = null;
	}
	
    private void HandleTouchHandler(object sender, EventArgs e) {
        TouchpadManager.TouchArgs touchArgs = e as TouchpadManager.TouchArgs;
        
        if (touchArgs.TouchType == TouchpadManager.TouchEvent.SingleTap) {
            _playerController.playerAnimator.Attack();
        } else if (touchArgs.TouchType == TouchpadManager.TouchEvent.Down) {
            _playerController.playerAnimator.Duck();
        } else if (touchArgs.TouchType == TouchpadManager.TouchEvent.Up) {
            _playerController.playerAnimator.Stand();
        }
    }
    
    public static PlayerControllerOculusInputAction Create(AbstractPlayerController playerController) {
        PlayerControllerOculusInputAction action = new PlayerControllerOculusInputAction();
        action._playerController = playerController;
        
        return action;
    }
}
