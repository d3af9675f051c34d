/*
 * Picks the first game state when started. A new user gets the tutorial event and any other user
 * gets the menu event, sent to the game manager as GenericEventArgs before the action stops.
 */
using UnityEngine;

public class DetermineStartStateAction : AbstractAction
{
		private GameManager _gameManager;
		/// <summary>
		/// These stay empty when Create gets no type; otherwise they hold the type's ToString text.
		/// </summary>
		private string _startMenuEventName = string.Empty;
		private string _startTutorialEventName = string.Empty;

		public DetermineStartStateAction ()
		{
		}
		
		protected override void OnStart ()
		{
				if(_gameManager.gameData.isNewUser) {
						callEvent(_startTutorialEventName);
				}
				else {
						callEvent(_startMenuEventName);
				}
			
				Stop ();
		}
		
		protected override void OnDestroy ()
		{
				_gameManager = null;
		}
		
		
		/// <summary>
		/// Sends the event with this action as the sender, so the game manager can see its source.
		/// </summary>
		private void callEvent (string eventName)
		{
				GenericEventArgs args = new GenericEventArgs (eventName);
				_gameManager.HandleEvent (this, args);
		}
		
		public static DetermineStartStateAction Create (GameManager gameManager,
				GameManagerStateEventType startMenuEventType,
				GameManagerStateEventType startTutorialEventType)
		{
				DetermineStartStateAction action = new DetermineStartStateAction ();
				action._gameManager = gameManager;
				
				if(startMenuEventType != null) {
						action._startMenuEventName = startMenuEventType.ToString();
				}
				
				if(startTutorialEventType != null) {
						action._startTutorialEventName = startTutorialEventType.ToString();
				}

				return action;
		}
}
