/*
 * Starts a global audio fade in or out through the static AudioManager. It then stops once the
 * game manager's camera fade controller reports that it is no longer fading.
 */
using UnityEngine;

public class AudioFadeAction : AbstractAction
{
		private GameManager _gameManager;
		private bool _isFadeIn;

		public AudioFadeAction ()
		{
		}
		
		protected override void OnStart ()
		{
				if (_isFadeIn) {
						AudioManager.FadeIn ();
				} else {
						AudioManager.FadeOut ();
				}
		}
		
		protected override void OnFixedUpdate ()
		{
				// Checked on each physics step rather than each frame.
				if (!_gameManager.cameraFadeController.isFading) {
						Stop ();
				}
		}
		
		protected override void OnDestroy ()
		{
				_gameManager = null;
		}

		public static AudioFadeAction Create (GameManager gameManager, bool isFadeIn)
		{
				return new AudioFadeAction () {
						_gameManager = gameManager,
						_isFadeIn = isFadeIn
				};
		}
}
