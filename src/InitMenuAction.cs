using UnityEngine;

public class InitMenuAction : AbstractAction
{
		private GameManager _gameManager;
		private string currentLevelName;
		private bool isReady = false;
		
		public InitMenuAction ()
		{
		}
		
		protected override void OnStart ()
		{
				// Recentres the tracked pose to the player's current head position and facing.
				OVRManager.display.RecenterPose ();
				
				// Captured before loading. OnFixedUpdate waits for the loaded scene name to differ
				// from it.
				currentLevelName = Application.loadedLevelName;

				// init the last level played
				if (_gameManager.currentLevelIndex < 0) {
						_gameManager.currentLevelIndex = 0;
				}
				
				// NOTE important to reset player health when you leave a level before it is over or when you arrive back to the menu
				if(_gameManager.localPlayerContainer) {
			_gameManager.localPlayerContainer.health = _gameManager.localPlayerContainer.defaultHealth;
				}
				
				if(_gameManager.currentPlayroom && _gameManager.currentPlayroom.playroomName != _gameManager.mainMenuPlayroomName) {
					// NOTE important to leave the previous playroom as it destroy objects and such. important to do before LoadLevel as the LoadLevel will load the menu scene which will cause the cameraFadeController to be destroyed
					if(_gameManager.mainMenuSceneName != string.Empty) {
							isReady = true;
							_gameManager.currentPlayroom.Destroy();
						Application.LoadLevel (_gameManager.mainMenuSceneName);
					}
			}
				else {
						// No playroom yet: load the menu scene. Already in the menu playroom:
						// nothing to load, so stop at once.
						if(_gameManager.currentPlayroom == null) {
								isReady = true;
							Application.LoadLevel (_gameManager.mainMenuSceneName);
						}
						else {
						Stop ();
						}
				}
		}
		
		protected override void OnFixedUpdate ()
		{
			// Application.LoadLevel completes on a later frame. isReady limits this to starts that
			// actually requested a load.
			if (isReady && Application.loadedLevelName != currentLevelName) {
						// The menu scene must contain an object tagged Playroom that carries a
						// Playroom component, or this throws.
						GameObject playroomObj = GameObject.FindWithTag ("Playroom");
						Playroom playroom = playroomObj.GetComponent<Playroom>();
						
						// update references
			_gameManager.currentPlayroom = playroom;
				
						// re-init the MenuController
						MenuController.Instance.isFullVersion = _gameManager.gameData.isFullVersion;
						// Unlock state and level list are set before SetIndex, which then selects
						// the last played level, at least 0.
						MenuController.Instance.levelDatas = _gameManager.gameData.levelDatas;
						
						MenuController.Instance.SetIndex (_gameManager.currentLevelIndex);
						
						Stop ();
				}
		}
		
		protected override void OnDestroy ()
		{
				_gameManager = null;
		}
		
		public static InitMenuAction Create (GameManager gameManager)
		{
				return new InitMenuAction () {
						_gameManager = gameManager
				};
		}
}
