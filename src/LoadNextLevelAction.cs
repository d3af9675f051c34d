using UnityEngine;

/// <summary>
/// Advances currentLevelIndex and loads that level's scene. Finishes once the new scene is loaded
/// and its Playroom is stored on the GameManager.
/// </summary>
public class LoadNextLevelAction : AbstractAction
{
    private GameManager _gameManager;

	private string currentLevelName;
	
    public LoadNextLevelAction()
    {
    }

    protected override void OnStart()
    {
		//set player health
		_gameManager.localPlayerContainer.health = _gameManager.localPlayerContainer.defaultHealth;
		
		// The action ends only when the loaded scene name differs from the one recorded here.
		currentLevelName = Application.loadedLevelName;
		
		if(_gameManager.currentPlayroom)
			_gameManager.currentPlayroom.Destroy();
		
		// With three levels, index 2 becomes 3 and wraps to 0. The -1 left by the menu or tutorial
		// becomes 0.
		_gameManager.currentLevelIndex ++;
		if(_gameManager.currentLevelIndex >= _gameManager.gameData.levelDatas.Count || _gameManager.currentLevelIndex < 0)
			_gameManager.currentLevelIndex = 0;
		
		//Get the next level
        LevelData data = _gameManager.gameData.levelDatas[_gameManager.currentLevelIndex];
		
		//load the level
        Application.LoadLevel(data.sceneName);
    }

    protected override void OnFixedUpdate()
    {
		//Wait until the level has loaded
		if(Application.loadedLevelName != currentLevelName)
		{
			//search for the new playroom
			GameObject nextPlayroomContainer = GameObject.FindWithTag("Playroom");
			// The new scene must contain an object tagged Playroom that carries a Playroom
			// component.
			Playroom nextPlayroom = nextPlayroomContainer.GetComponent<Playroom>();
			
			//assign the playroom to the gamemanager
			_gameManager.currentPlayroom = nextPlayroom;
			
			if (_gameManager.localPlayerContainer) 
				_gameManager.localPlayerContainer.health = _gameManager.localPlayerContainer.defaultHealth;
			
			//this action has finished. Stop calling it.
			Stop();
		}
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    /// <summary>
    /// Create a new instance of a LoadNextLevelAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new LoadNextLevelAction instance</returns>
    public static LoadNextLevelAction Create(GameManager gameManager)
    {
        LoadNextLevelAction action = new LoadNextLevelAction();
        action._gameManager = gameManager;

        return action;
    }
}
