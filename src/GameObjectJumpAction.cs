/*
 * Makes a GameObject hop along its local Y axis using a per-update velocity and gravity. It
 * bounces a set number of times, then stops and puts the object back at its starting height. Each
 * landing restarts the action while keeping the bounce count.
 */
using UnityEngine;

public class GameObjectJumpAction : AbstractAction
{
		private GameObject _targetGameObject;
		/// <summary>
		/// Per update, not per second, so the hop's duration follows the frame rate. With defaults,
		/// Y rises 0.05, 0.03 and 0.01 to a peak 0.09 above the start, then falls back.
		/// </summary>
		private float _speed = 0.05f;
		private float _gravity = -0.02f;
		private float _jumpY;
		private float _startY;
		private float _velocity;
		private int _jumpCount = 1;
		private int _currentCount;

		public GameObjectJumpAction ()
		{
		}
		
		protected override void OnStart ()
		{
				if (_targetGameObject == null) {
						Stop ();
						return;
				}
				
				_startY = _targetGameObject.transform.localPosition.y;
				_jumpY = _startY;
				_velocity = _speed;
				_currentCount = 0;
		}
		
		protected override void OnUpdate ()
		{
				if (_isComplete) {
						return;
				}
				
				if (_targetGameObject == null) {
						Stop ();
						return;
				}
				
				_jumpY += _velocity;
				_velocity += _gravity;
				
				setTargetY (_jumpY);
				
				// A landing is detected once Y drops below the start, and the object is snapped
				// back so it doesn't sink.
				if (getTargetY () < _startY) {
						setTargetY (_startY);
						_currentCount++;
						if (_currentCount >= _jumpCount) {
								Stop ();
						} else {
								// OnStart resets the count to 0, so the count is saved before
								// Start and restored after.
								int count = _currentCount;
								Start ();
								_currentCount = count;
						}
				}
		}
		
		protected override void OnStop ()
		{
				if (_targetGameObject != null) {
						setTargetY (_startY);
				}
		}
		
		protected override void OnDestroy ()
		{
				_targetGameObject = null;
		}
		
		private float getTargetY ()
		{
				return _targetGameObject.transform.localPosition.y;
		}
		
		private void setTargetY (float y)
		{
				Vector3 localPosition = _targetGameObject.transform.localPosition;
				Vector3 newPosition = new Vector3 (localPosition.x, y, localPosition.z);
				_targetGameObject.transform.localPosition = newPosition;
		}
		
		public static GameObjectJumpAction Create (GameObject targetGameObject)
		{
				return Create (targetGameObject, 1.0f);
		}
		
		public static GameObjectJumpAction Create (GameObject targetGameObject, float speedMultiplier)
		{
				return Create (targetGameObject, speedMultiplier, 1);
		}
		
		public static GameObjectJumpAction Create (GameObject targetGameObject, float speedMultiplier, int jumpCount)
		{
				GameObjectJumpAction action = new GameObjectJumpAction ();
				action._targetGameObject = targetGameObject;
				// Example: multiplier 2 gives speed 0.1 and gravity -0.04, so each hop takes the
				// same number of updates at twice the height, 0.18.
				action._speed *= speedMultiplier;
				action._gravity *= speedMultiplier;
				// A count of 0 or less still gives one hop, because the check runs only after a
				// landing.
				action._jumpCount = jumpCount;
				
				return action;
		}
}
