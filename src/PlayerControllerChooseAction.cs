using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends the computer player the request for the next card of its action deck, going back to the
/// first card after the last; with no deck it asks to move to a station.
/// </summary>
public class PlayerControllerChooseAction : AbstractAction {
    private NPCPlayerController _playerController;
    
    private static readonly PlayerControllerStateEventType[] randomRequests = {
        PlayerControllerStateEventType.AttackRequest,
        PlayerControllerStateEventType.DuckRequest,
        PlayerControllerStateEventType.JumpRequest,
        PlayerControllerStateEventType.MoveRequest,
        PlayerControllerStateEventType.TauntRequest,
        PlayerControllerStateEventType.WaitRequest,
        PlayerControllerStateEventType.WaitVisibleRequest
    };
    
    public PlayerControllerChooseAction() {
    }
    #region AbstractAction
    protected override void OnStart() {
        Choose();
    }
    
    protected override void OnUpdate() {
        if (_isComplete) return;
        
        Choose();
    }
	
	protected override void OnDestroy() {
		_playerController = null;
	}
    #endregion
    #region methods
    private void Choose() {
        // A player that is down asks for nothing until its health is above 0 again.
        if (_playerController.playerContainer.health <= 0) return;
        
        PlayerControllerStateEventType request = PlayerControllerStateEventType.MoveRequest;
        
        List<NPCActionType> actionDeck = _playerController.actionDeck;
        if (actionDeck != null && actionDeck.Count > 0) {
            int index = _playerController.actionDeckIndex % actionDeck.Count;
            _playerController.actionDeckIndex = (index + 1) % actionDeck.Count;
            
            request = GetRequest(actionDeck[index]);
        }
        
        // the request leaves this state, which stops this action before the Stop below
        _playerController.HandleEvent(this, new GenericEventArgs(request.ToString()));
        Stop();
    }
    
    private static PlayerControllerStateEventType GetRequest(NPCActionType actionType) {
        switch (actionType) {
        case NPCActionType.Attack:
            return PlayerControllerStateEventType.AttackRequest;
        case NPCActionType.Duck:
            return PlayerControllerStateEventType.DuckRequest;
        case NPCActionType.Jump:
            return PlayerControllerStateEventType.JumpRequest;
        case NPCActionType.MoveNextStation:
            return PlayerControllerStateEventType.MoveRequest;
        case NPCActionType.Taunt:
            return PlayerControllerStateEventType.TauntRequest;
        case NPCActionType.WaitVisible:
            return PlayerControllerStateEventType.WaitVisibleRequest;
        case NPCActionType.Random:
            return randomRequests[Random.Range(0, randomRequests.Length)];
        }
        // Pause and None
        return PlayerControllerStateEventType.WaitRequest;
    }
    #endregion
    #region methodsStatic
    public static PlayerControllerChooseAction Create(NPCPlayerController playerController) {
        PlayerControllerChooseAction action = new PlayerControllerChooseAction();
        action._playerController = playerController;
        return action;
    }
    #endregion
}
