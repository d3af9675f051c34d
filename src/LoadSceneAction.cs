using UnityEngine;

/// <summary>
/// Loads the named scene and finishes once Application.loadedLevelName differs from the scene
/// active at start.
/// </summary>
public class LoadSceneAction : AbstractAction
{
    private GameManager _gameManager;
	private string _sceneName;
	private string _currentSceneName;

    public LoadSceneAction()
    {
    }

    protected override void OnStart()
    {		
		_currentSceneName = Application.loadedLevelName;
		
		if(_gameManager.currentPlayroom)
			_gameManager.currentPlayroom.Destroy();
		
		// Application.LoadLevel completes on a later frame, so the name check in OnFixedUpdate
		// keeps polling until the scene has changed.
		Application.LoadLevel(_sceneName);
    }

	protected override void OnFixedUpdate()
	{
		//Wait until the level has loaded
		if(Application.loadedLevelName != _currentSceneName)
		{
			// Resets the headset's tracked orientation to the current head pose once the new scene
			// is present.
			OVRManager.display.RecenterPose();
			
			//this action has finished. Stop calling it.
			Stop();
		}
	}

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    /// <summary>
    /// Create a new instance of a LoadSceneAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
	/// <param name="sceneName" type="string">The name of the scene to load</param>
    /// <returns>A new LoadSceneAction instance</returns>
    public static LoadSceneAction Create(GameManager gameManager, string sceneName)
    {
        LoadSceneAction action = new LoadSceneAction();
        action._gameManager = gameManager;
		action._sceneName = sceneName;
        return action;
    }
}
