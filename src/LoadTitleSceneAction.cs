using UnityEngine;

//Loads the initial title scene and updates the title for the level.
public class LoadTitleSceneAction : AbstractAction
{
    private GameManager _gameManager;

	private string currentLevelName;
	
    public LoadTitleSceneAction()
    {
    }

    protected override void OnStart()
    {
		// Recorded so OnFixedUpdate can tell when level_title has replaced the current scene.
		currentLevelName = Application.loadedLevelName;
		
		if(_gameManager.currentPlayroom)
			_gameManager.currentPlayroom.Destroy();
		
		Application.LoadLevel("level_title");
    }

    protected override void OnFixedUpdate()
    {
		//Wait until the title level has loaded
		if(Application.loadedLevelName != currentLevelName)
		{
			//get the next level's details
			int nextLevelIndex = _gameManager.currentLevelIndex + 1;
			if (nextLevelIndex >= _gameManager.gameData.levelDatas.Count)
				nextLevelIndex = 0;
			LevelData nextLevelData = _gameManager.gameData.levelDatas[nextLevelIndex];
			// An index of -1 gives next index 0 and the text "Level 1", followed by that level's
			// title on a new line.
			string titleText = "Level " + (nextLevelIndex + 1) + "\n" + nextLevelData.title;
			
			//retrieve the title controller from the GameObject
			GameObject canvasGameObject = GameObject.FindGameObjectWithTag("Canvas");
			TitleController titleController = canvasGameObject.GetComponent<TitleController>();
			
			//update the title
			if (titleController != null)
				titleController.SetText(titleText);
			
			//for the level title page, reset orientation based on the position of the camera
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
    /// Create a new instance of a LoadTitleSceneAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new LoadTitleSceneAction instance</returns>
    public static LoadTitleSceneAction Create(GameManager gameManager)
    {
        LoadTitleSceneAction action = new LoadTitleSceneAction();
        action._gameManager = gameManager;

        return action;
    }
}
