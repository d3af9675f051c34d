/*
 * Starts the game manager's camera fade in or out, then polls on each fixed step and stops once
 * the fade controller reports it is no longer fading.
 */
using UnityEngine;

public class CameraFadeAction : AbstractAction
{
		private GameManager _gameManager;
		private bool _isFadeIn;
		
		public CameraFadeAction ()
		{
		}
		
		/// <summary>
		/// Does not finish here; the fade runs on over later steps.
		/// </summary>
		protected override void OnStart ()
		{
				if (_isFadeIn) {
						_gameManager.cameraFadeController.fadeIn ();
				} else {
						_gameManager.cameraFadeController.fadeOut ();
				}
		}
		
		protected override void OnFixedUpdate ()
		{
				if (!_gameManager.cameraFadeController.isFading) {
						Stop ();
				}
		}
		
		protected override void OnDestroy ()
		{
				_gameManager = null;
		}
		
		public static CameraFadeAction Create (GameManager gameManager, bool isFadeIn)
		{
				return new CameraFadeAction () {
						_gameManager = gameManager,
						_isFadeIn = isFadeIn
				};
		}
}
