using UnityEngine;

/// <summary>
/// Base of the player controllers: a state machine on the player's GameObject whose states turn
/// input or the computer's choices into moves of the player's animator.
/// </summary>
public class AbstractPlayerController : SimpleStateGameObject {
	#region instance variables
    protected PlayerControllerType _controllerType;
    protected AbstractPlayerContainer _playerContainer;
	#endregion
    #region properties
    public PlayerControllerType controllerType {
        get { return _controllerType; }
    }
    
    public AbstractPlayerContainer playerContainer {
        get {
            if (_playerContainer == null) {
                _playerContainer = GetComponent<AbstractPlayerContainer>();
            }
            return _playerContainer;
        }
    }
    
    public AbstractPlayerAnimator playerAnimator {
        get { return playerContainer.playerAnimator; }
    }
    #endregion
    #region methods
    /// <summary>
    /// The type is set on waking; the state machine is built on Start, once the container has also
    /// added its animator.
    /// </summary>
    protected virtual void Awake() {
        SetControllerType();
    }
    
    protected virtual void Start() {
        InitStateMachine();
    }
    
    /// <summary>
    /// Only the current state runs actions, so destroying it leaves none of this controller's actions
    /// running.
    /// </summary>
    protected virtual void OnDestroy() {
        if (stateManager.currentState != null) {
            stateManager.currentState.Destroy();
        }
    }
    
    protected virtual void SetControllerType() {
    }
    
    protected virtual void InitStateMachine() {
    }
    #endregion
    #region methodsStatic
    /// <summary>
    /// Adds the controller of the given type; None adds nothing and returns null.
    /// </summary>
    public static AbstractPlayerController AddComponent(GameObject gameObject, PlayerControllerType controllerType) {
        switch (controllerType) {
        case PlayerControllerType.Keyboard:
            return gameObject.AddComponent<KeyboardPlayerController>();
        case PlayerControllerType.Mouse:
            return gameObject.AddComponent<MousePlayerController>();
        case PlayerControllerType.NPC:
            return gameObject.AddComponent<NPCPlayerController>();
        case PlayerControllerType.Oculus:
            return gameObject.AddComponent<OculusPlayerController>();
        }
        return null;
    }
    #endregion
}
