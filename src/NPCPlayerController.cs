/*
 * Drives a computer-controlled player with a state machine of named states, each running the
 * actions added to its actionPlayer, with transitions that map an event name to the next state's
 * name. Play starts in Init and, after each activity, returns to Default. From Default, request
 * events lead to Moving, FindingEnemy, Ducking, Jumping, Taunting, Waiting or WaitingVisible. The
 * currentNPCStation setter claims a station and copies its action deck, and the move action both
 * sets that property and later releases the previously held station.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCPlayerController : AbstractPlayerController {
	#region instance variables
    /// <summary>
    /// The station this player has claimed; this class changes it only through the
    /// currentNPCStation setter.
    /// </summary>
    protected NPCStation _currentNPCStation;
    /// <summary>
    /// The station held before the latest switch; the move action clears its occupant and nulls
    /// this field once the player is more than 1 unit from it.
    /// </summary>
    public NPCStation lastNPCStation;
    /// <summary>
    /// This controller's own copy of the station's deck, rebuilt on each switch, so adding or
    /// removing entries here leaves the station's list unchanged.
    /// </summary>
    protected List<NPCActionType> _actionDeck;
	// next action on deck
    public int actionDeckIndex;
	#endregion
    #region Constructor
    public NPCPlayerController() {
    }
    #endregion
    #region properties
    /// <summary>
    /// Assigning claims a station. The switch happens only when the value differs from the current
    /// station and that station is free or already held by this player's container; otherwise the
    /// assignment is silently ignored and the old station stays. A switch does not free the
    /// previous station, which stays occupied until the move action releases it.
    /// </summary>
    public NPCStation currentNPCStation {
        get { return _currentNPCStation; }
        set {
            // Reassigning the same station does nothing, so the deck and actionDeckIndex are not
            // reset; this is what happens when the move action falls back to the current station.
            if ( _currentNPCStation != value) {
                // assign to station until released
                if (value.occupant == null || value.occupant == playerContainer) {
                    if(_currentNPCStation != null) lastNPCStation = _currentNPCStation;
                    _currentNPCStation = value;

                    // work w/ player
                    value.occupant = playerContainer;
                    
                    // populate with the stations full action deck
                    _actionDeck = new List<NPCActionType>(value.actionDeck);
                    // The list constructor above copies the station's deck and throws if that deck
                    // is null; the index restarts at 0, the first entry of the new deck.
                    actionDeckIndex = 0;
                }
            }
        }
    }

	// action deck
    public List<NPCActionType> actionDeck {
        // Hands out and replaces the live list rather than a copy, so callers share it with this
        // controller.
        get { return _actionDeck; }
        set { _actionDeck = value; }
    }
    #endregion
    #region methods
	
    protected override void SetControllerType() {
        _controllerType = PlayerControllerType.NPC;
    }

    /// <summary>
    /// State names come from PlayerControllerStateType.ToString(), the same strings the transitions
    /// use, so a target such as "Default" names the state built by
    /// PlayerControllerState.Create(Default, this). SetState is called by name only after every
    /// AddState.
    /// </summary>
    protected override void InitStateMachine() {
        IState initialState = PlayerControllerState.Create(PlayerControllerStateType.Init, this);
        initialState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
		// Init gets the init action, a 1.5 second pause, then the call that raises the completion
		// event on itself, added in that order.
		initialState.actionPlayer.AddAction(PlayerControllerNPCInitAction.Create(this));
		initialState.actionPlayer.AddAction(PauseAction.Create(1.5f));
        initialState.actionPlayer.AddAction(CallEventAction.Create(initialState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
		AddState(initialState);

        // default state
        IState defaultState = PlayerControllerState.Create(PlayerControllerStateType.Default, this);

        // Default has no ActionComplete transition; it is left only through one of the request
        // events listed here.
        defaultState.AddTransition(
            PlayerControllerStateEventType.AttackRequest.ToString(),
            PlayerControllerStateType.FindingEnemy.ToString()
        );
        defaultState.AddTransition(
            PlayerControllerStateEventType.DuckRequest.ToString(),
            PlayerControllerStateType.Ducking.ToString()
        );
        // No Sleeping state is added here: nothing sends a computer player a SleepRequest.
        defaultState.AddTransition(
            PlayerControllerStateEventType.JumpRequest.ToString(),
            PlayerControllerStateType.Jumping.ToString()
        );
        defaultState.AddTransition(
            PlayerControllerStateEventType.MoveRequest.ToString(),
            PlayerControllerStateType.Moving.ToString()
        );
        defaultState.AddTransition(
            PlayerControllerStateEventType.SleepRequest.ToString(),
            PlayerControllerStateType.Sleeping.ToString()
        );
        defaultState.AddTransition(
            PlayerControllerStateEventType.TauntRequest.ToString(),
            PlayerControllerStateType.Taunting.ToString()
        );
        defaultState.AddTransition(
            PlayerControllerStateEventType.WaitRequest.ToString(),
            PlayerControllerStateType.Waiting.ToString()
        );
        defaultState.AddTransition(
            PlayerControllerStateEventType.WaitVisibleRequest.ToString(),
            PlayerControllerStateType.WaitingVisible.ToString()
        );
		
		// Default's single action is the choose action built for this controller.
		defaultState.actionPlayer.AddAction(PlayerControllerChooseAction.Create(this));
        AddState(defaultState);
        
		//////////////////////////////////////////
        // MOVEMENT
        IState movingState = PlayerControllerState.Create(PlayerControllerStateType.Moving, this);
        movingState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
        // The Stand animation is set before the move action picks a station and heads for it, and
        // the completion event is added last.
        movingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Stand"));
        movingState.actionPlayer.AddAction(PlayerControllerMoveToStationAction.Create(this));
        movingState.actionPlayer.AddAction(CallEventAction.Create(movingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(movingState);

		//////////////////////////////////////////
        // FIND ENEMY
        IState findEnemyState = PlayerControllerState.Create(PlayerControllerStateType.FindingEnemy, this);
        // An enemy found and faced leads to Attacking.
        findEnemyState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Attacking.ToString()
        );
		
		// when no enemy
        findEnemyState.AddTransition(
            PlayerControllerStateEventType.ActionCancel.ToString(),
            PlayerControllerStateType.Waiting.ToString()
        );
		
        // Only this state uses the two-event overload: success raises ActionComplete once the
        // player faces the enemy, and an enemy list with no living member raises ActionCancel. The
        // duck and taunt states use the one-argument overload, so they only turn and raise
        // nothing.
        findEnemyState.actionPlayer.AddAction(
			PlayerControllerFindEnemyAction.Create(
				this,
				PlayerControllerStateEventType.ActionComplete,
				PlayerControllerStateEventType.ActionCancel
			)
		);
        AddState(findEnemyState);

		//////////////////////////////////////////
        // ATTACKING 
        IState attackingState = PlayerControllerState.Create(PlayerControllerStateType.Attacking, this);
        attackingState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
        // The Attack animation is started, then the animator is watched until it returns to its
        // Default state, before the pause and completion.
        attackingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Attack"));
        attackingState.actionPlayer.AddAction(PlayerControllerWatchAnimStateAction.Create(this, PlayerAnimatorStateType.Default));

        // wait briefly to allow the animation transition
        attackingState.actionPlayer.AddAction(PauseAction.Create(0.25f));
		attackingState.actionPlayer.AddAction(CallEventAction.Create(attackingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(attackingState);

		//////////////////////////////////////////
        // DUCKING 
        IState duckingState = PlayerControllerState.Create(PlayerControllerStateType.Ducking, this);
        duckingState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
		// face the nearest enemy while ducking
        duckingState.actionPlayer.AddAction(PlayerControllerFindEnemyAction.Create(this));
        // Duck for 2 s, stand, then wait 1 s more: 3 s of pauses in all before completion.
        duckingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Duck"));
		
        duckingState.actionPlayer.AddAction(PauseAction.Create(2.0f));

        duckingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Stand"));
        duckingState.actionPlayer.AddAction(PauseAction.Create(1.0f));
		duckingState.actionPlayer.AddAction(CallEventAction.Create(duckingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(duckingState);
		
		//////////////////////////////////////////
        // TAUNT 
        IState tauntState = PlayerControllerState.Create(PlayerControllerStateType.Taunting, this);
        tauntState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );

        tauntState.actionPlayer.AddAction(PlayerControllerFindEnemyAction.Create(this));
        // Taunt for 4 s, then stand for 0.5 s: 4.5 s of pauses before completion.
        tauntState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Taunt"));
        tauntState.actionPlayer.AddAction(PauseAction.Create(4.0f));

        tauntState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Stand"));
        tauntState.actionPlayer.AddAction(PauseAction.Create(0.5f));
        tauntState.actionPlayer.AddAction(CallEventAction.Create(tauntState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(tauntState);
		
		//////////////////////////////////////////
        // JUMP
        IState jumpingState = PlayerControllerState.Create(PlayerControllerStateType.Jumping, this);
        jumpingState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
        // Jumping runs the jump action on this controller's GameObject, then completes.
        jumpingState.actionPlayer.AddAction(GameObjectJumpAction.Create(gameObject));
        jumpingState.actionPlayer.AddAction(CallEventAction.Create(jumpingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(jumpingState);

		//////////////////////////////////////////
        // WAIT
        IState waitState = PlayerControllerState.Create(PlayerControllerStateType.Waiting, this);
        waitState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
        // Waiting is a plain 0.5 s pause; it is also where FindingEnemy lands when no enemy is
        // alive.
        waitState.actionPlayer.AddAction(PauseAction.Create(0.5f));
        waitState.actionPlayer.AddAction(CallEventAction.Create(waitState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(waitState);

        //////////////////////////////////////////
        // WAIT VISIBLE
        IState waitVisibleState = PlayerControllerState.Create(PlayerControllerStateType.WaitingVisible, this);
        waitVisibleState.AddTransition(
            PlayerControllerStateEventType.ActionComplete.ToString(),
            PlayerControllerStateType.Default.ToString()
        );
        // Holds until the player's mesh is visible, or no mesh is found, before returning to
        // Default.
        waitVisibleState.actionPlayer.AddAction(PlayerControllerWaitVisibleAction.Create(this));
        waitVisibleState.actionPlayer.AddAction(CallEventAction.Create(waitVisibleState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
        AddState(waitVisibleState);

        // start in this state
        SetState(initialState.Name);

    }
    #endregion
}
