using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game flow is a set of named states, each holding a list of actions and a map from event
/// names to the next state's name. Events reach the current state through HandleEvent.
/// </summary>
public class GameManager : MonoBehaviour, IEventHandler, IStateManager {

    public CameraFadeController cameraFadeController;

    public Playroom currentPlayroom;

    public LevelScoreData lastLevelScoreData;

    /// <summary>
    /// -1 means no level is chosen yet. LoadNextLevelAction increments this before using it, so -1
    /// leads to level 0.
    /// </summary>
    public int currentLevelIndex = -1;

    public GameData defaultGameData;

    public GameData gameData;

    public AbstractPlayerContainer localPlayerContainer;

    public string mainMenuPlayroomName = string.Empty;

    public string mainMenuSceneName = string.Empty;

    /// <summary>
    /// Assigned in Awake, so it is set before any Start in the scene runs. A second GameManager
    /// would overwrite it.
    /// </summary>
    public static GameManager Instance;

    protected Dictionary<string, AbstractGameManagerState> stateDictionary = new Dictionary<string, AbstractGameManagerState>();

    protected AbstractGameManagerState _currentState;

	void Awake()
	{
		Instance = this;
	}
	
    void Start()
    {
        // Building the states reads localPlayerContainer.playerController, so localPlayerContainer
        // must be assigned before Start.
        InitStateMachine();
    }
    
    public void StartGame()
    {
        // Forwards to the current state, which is null until Start has built the state machine.
        _currentState.StartGame();
    }

    private void InitStateMachine()
    {
        GameManager gameManager = this;
		
        //State - Initialize the game and all of the state machines and data for this run of the application
        IState initState = GameManagerState.Create(GameManagerStateType.InitState, gameManager);
        // Transitions are keyed by the event enum's ToString. Targets are state type names, so
        // they must match the Name each state is registered under.
        initState.AddTransition(GameManagerStateEventType.StartTutorial.ToString(), GameManagerStateType.TutorialState.ToString());
        initState.AddTransition(GameManagerStateEventType.StartMenu.ToString(), GameManagerStateType.MainMenuState.ToString());

        //Initialize the game, then begin then menu or tutorial flow
        initState.actionPlayer.AddAction(PauseAction.Create(3.0f));
		// LoadLevelDataAction has to come before DetermineStartStateAction, which picks the menu
		// or tutorial event once gameData is set.
		initState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        initState.actionPlayer.AddAction(PauseAction.Create(1.0f));
        initState.actionPlayer.AddAction(LoadLevelDataAction.Create(gameManager));
        // Both events fired here need a transition above, or the init state has nowhere to go.
        initState.actionPlayer.AddAction(DetermineStartStateAction.Create(gameManager, GameManagerStateEventType.StartMenu, GameManagerStateEventType.StartTutorial));

        // AddState uses Dictionary.Add, so a second state with the same Name throws
        // ArgumentException.
        gameManager.AddState(initState);
		
		
        //State - Tutorial
        IState tutorialState = GameManagerState.Create(GameManagerStateType.TutorialState, gameManager);
        tutorialState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.LoadLevelState.ToString());
        // StartLevel during the tutorial maps back to TutorialState. SetState on the same state
        // skips Stop and calls Start again.
        tutorialState.AddTransition(GameManagerStateEventType.StartLevel.ToString(), GameManagerStateType.TutorialState.ToString());
		tutorialState.AddTransition(GameManagerStateEventType.CancelLevel.ToString(), GameManagerStateType.CancelLevelState.ToString());
        tutorialState.AddTransition(GameManagerStateEventType.StartMenu.ToString(), GameManagerStateType.MainMenuState.ToString());
		
		tutorialState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        tutorialState.actionPlayer.AddAction(PauseAction.Create(1.0f));
        tutorialState.actionPlayer.AddAction(LoadSceneAction.Create(gameManager, "tutorial"));
		tutorialState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
        // The player is woken only after the tutorial scene has loaded and the fade has revealed
        // it.
        tutorialState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.AwakenRequest.ToString()));
        // MonitorTutorialAction clears gameData.isNewUser when the tutorial ends, and the
        // SaveLevelDataAction below writes that to disk.
        tutorialState.actionPlayer.AddAction(MonitorTutorialAction.Create(gameManager));
        tutorialState.actionPlayer.AddAction(PauseAction.Create(0.75f));
        tutorialState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        tutorialState.actionPlayer.AddAction(SaveLevelDataAction.Create(gameManager));
        tutorialState.actionPlayer.AddAction(PauseAction.Create(0.75f));
		// The last action raises ActionComplete on this state, which the transition above sends to
		// LoadLevelState.
		tutorialState.actionPlayer.AddAction(CallEventAction.Create(tutorialState, GameManagerStateEventType.ActionComplete.ToString()));


        gameManager.AddState(tutorialState);


        //State - Main Menu
        IState mainMenuState = GameManagerState.Create(GameManagerStateType.MainMenuState, gameManager);
        // MonitorMenuAction stores the selected index minus one in currentLevelIndex before firing
        // StartLevel, so the increment in LoadLevelState lands on the chosen level.
        mainMenuState.AddTransition(GameManagerStateEventType.StartLevel.ToString(), GameManagerStateType.LoadLevelState.ToString());
        mainMenuState.AddTransition(GameManagerStateEventType.StartTutorial.ToString(), GameManagerStateType.TutorialState.ToString());

        //Load the menu page
        mainMenuState.actionPlayer.AddAction(InitMenuAction.Create(gameManager));
        mainMenuState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString())); //Put the player to sleep until a selection is made
				
        //Bring in the fade shield to reveal the cockpit and play music
        mainMenuState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));

        //Start observing the user input for a level selection and music
        mainMenuState.actionPlayer.AddAction(MonitorMenuAction.Create(gameManager, GameManagerStateEventType.StartLevel, GameManagerStateEventType.StartTutorial));

        gameManager.AddState(mainMenuState);


        //State - Load Level
        IState loadLevelState = GameManagerState.Create(GameManagerStateType.LoadLevelState, gameManager);
        // This state shows the title of the upcoming level, then loads that level. ActionComplete
        // moves on to PlayLevelState.
        loadLevelState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.PlayLevelState.ToString());

        //Bring in the fade shield to mask the main menu and level transition to the title level
        loadLevelState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
		loadLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
		loadLevelState.actionPlayer.AddAction(PauseAction.Create(1.0f));
		
		//Load the title level
		loadLevelState.actionPlayer.AddAction(LoadTitleSceneAction.Create (gameManager));
		
		//reveal the title screen
		loadLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
		// The title stays on screen for three seconds before fading out.
		loadLevelState.actionPlayer.AddAction(PauseAction.Create(3.0f));
		
		//fade the screen out again
		loadLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        loadLevelState.actionPlayer.AddAction(PauseAction.Create(1.0f));
		
		// LoadTitleSceneAction only previews the next index, and LoadNextLevelAction advances to
		// it with the same wrap, so the title shown matches the level loaded here.
		loadLevelState.actionPlayer.AddAction(LoadNextLevelAction.Create(gameManager));
		loadLevelState.actionPlayer.AddAction(CallEventAction.Create(loadLevelState, GameManagerStateEventType.ActionComplete.ToString()));

        gameManager.AddState(loadLevelState);


        //State - Play Level
        IState playLevelState = GameManagerState.Create(GameManagerStateType.PlayLevelState, gameManager);

        playLevelState.AddTransition(GameManagerStateEventType.LevelComplete.ToString(), GameManagerStateType.ShowResultsState.ToString());
        playLevelState.AddTransition(GameManagerStateEventType.LevelFail.ToString(), GameManagerStateType.GameOverState.ToString());
		// StartLevel during play goes back through LoadLevelState, which advances to the next
		// level.
		playLevelState.AddTransition(GameManagerStateEventType.StartLevel.ToString(), GameManagerStateType.LoadLevelState.ToString());
		playLevelState.AddTransition(GameManagerStateEventType.CancelLevel.ToString(), GameManagerStateType.CancelLevelState.ToString());
        
        //Bring in the fade shield to reveal the level
        playLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
        playLevelState.actionPlayer.AddAction(PauseAction.Create(0.5f));

        //Wake up the player and begin active play!
        playLevelState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.AwakenRequest.ToString())); //Wake the player up for the level
        // LevelComplete and LevelFail come from this action and map above to ShowResultsState and
        // GameOverState.
        playLevelState.actionPlayer.AddAction(MonitorLevelAction.Create(gameManager, GameManagerStateEventType.LevelComplete, GameManagerStateEventType.LevelFail));

        gameManager.AddState(playLevelState);


        //State - Show Results
        IState showResultsState = GameManagerState.Create(GameManagerStateType.ShowResultsState, gameManager);
        showResultsState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.MainMenuState.ToString());

        //Allow the player to bask in the glory of their victory a few moments
        showResultsState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
        showResultsState.actionPlayer.AddAction(PauseAction.Create(1.5f));

        //Bring in the fade shield and transition to victory (level_results) screen
        showResultsState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        showResultsState.actionPlayer.AddAction(PauseAction.Create(1.0f));
        showResultsState.actionPlayer.AddAction(LoadSceneAction.Create(gameManager, "level_results"));

        //Reveal the level_resulst cockpit and start the menu action (start action overloaded for menu actions)
        showResultsState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
        // Holds the results screen until MenuResult raises CompleteHandler.
        showResultsState.actionPlayer.AddAction(MonitorMenuResultAction.Create(gameManager));
		
		//Save data and return to the main menu
		showResultsState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        // Saving after the results writes the lastScore and hiscore that MonitorLevelAction set
        // for this level.
        showResultsState.actionPlayer.AddAction(SaveLevelDataAction.Create(gameManager));
		showResultsState.actionPlayer.AddAction(PauseAction.Create(1.0f));
		showResultsState.actionPlayer.AddAction(CallEventAction.Create(showResultsState, GameManagerStateEventType.ActionComplete.ToString()));

        gameManager.AddState(showResultsState);

        //State Play Level Fail
        IState gameOverState = GameManagerState.Create(GameManagerStateType.GameOverState, gameManager);
        gameOverState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.MainMenuState.ToString());

        //Let the player take in the defeat for a few moments
        gameOverState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
        gameOverState.actionPlayer.AddAction(PauseAction.Create(1.5f));

        //Bring in the fade shield and transition to the game over (level_fail) screen
        gameOverState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        gameOverState.actionPlayer.AddAction(PauseAction.Create(1.0f));
        gameOverState.actionPlayer.AddAction(LoadSceneAction.Create(gameManager, "level_fail"));

        //Reveal the level_fail cockpit and start the menu action (start action overloaded for menu actions)
        gameOverState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
        gameOverState.actionPlayer.AddAction(MonitorMenuGameOverAction.Create(gameManager));
		
		//Release the Game Over Screen back to the main menu
		gameOverState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        gameOverState.actionPlayer.AddAction(PauseAction.Create(1.0f));
		gameOverState.actionPlayer.AddAction(CallEventAction.Create(showResultsState, GameManagerStateEventType.ActionComplete.ToString()));

        gameManager.AddState(gameOverState);
		
		//State - Cancel the level and return to the main menu
        IState cancelLevelState = GameManagerState.Create(GameManagerStateType.CancelLevelState, gameManager);
        // Cancelling writes no save data and goes straight back to the main menu.
        cancelLevelState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.MainMenuState.ToString());
		
		//Put the player to sleep and load the main menu -  animation for exiting the cockpit
        cancelLevelState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
		cancelLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        cancelLevelState.actionPlayer.AddAction(PauseAction.Create(1.0f));
		cancelLevelState.actionPlayer.AddAction(CallEventAction.Create(cancelLevelState, GameManagerStateEventType.ActionComplete.ToString()));

        gameManager.AddState(cancelLevelState);
		
        //Set the initial state to the application
        SetState(initState.Name);
    }

    //Return the current game manager state
    public AbstractGameManagerState currentState
    {
        get
        {
            return _currentState;
        }
    }

    //Return the registered game manager state for the given type
    public IState GetState(string stateType)
    {
        // Returns null for a name that was never registered.
        IState newState = null;
        if (stateDictionary.ContainsKey(stateType))
        {
            newState = stateDictionary[stateType];
        }

        return newState;
    }

    //Set the game manager state
    public void SetState(string stateType)
    {
        // An unknown name is ignored, and the current state keeps running.
        if (stateDictionary.ContainsKey(stateType))
        {
            AbstractGameManagerState newState = stateDictionary[stateType];
            // Stop runs only when switching to a different state. Re-entering the current state
            // calls Start again without Stop.
            if (_currentState != newState)
            {
                if (_currentState != null)
                {
                    //Call stop on the previous state
                    _currentState.Stop();
                }

                //Set the new state, and start
                _currentState = newState;
            }

            _currentState.Start();
        }
    }

    //Add a new state to the elements
    public void AddState(IState state)
    {
        state.stateManager = this;
        // Only AbstractGameManagerState instances are usable here. The as cast stores null for any
        // other IState.
        stateDictionary.Add(state.Name, state as AbstractGameManagerState);
    }

    //Remove a state
    public void RemoveState(IState state)
    {
        state.stateManager = null;
        // Removing a state does not change _currentState, even if it is the state being removed.
        stateDictionary.Remove(state.Name);
    }

    public virtual void HandleEvent(object sender, GenericEventArgs e)
    {
        // Events that arrive before the state machine is built are dropped.
        if (_currentState == null) return;

        _currentState.HandleEvent(sender, e);
    }

    private void FixedUpdate()
    {
        if (_currentState == null) return;

        // The current state is advanced once per physics step.
        _currentState.FixedUpdate();
    }

    private void OnApplicationQuit()
    {
        if (_currentState != null)
        {
            _currentState.OnApplicationQuit();
        }
    }
}
