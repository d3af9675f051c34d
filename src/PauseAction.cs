/*
 * Waits a given number of seconds of scaled game time from start, then completes on the first
 * update at or past that mark.
 */
using UnityEngine;

public class PauseAction : AbstractAction
{
		private float _seconds;
		private float _startTime;
		
		public PauseAction ()
		{
		}

		private float timeSinceStart {
				get { return Time.time - _startTime; }
		}
		
		protected override void OnStart ()
		{
				_startTime = Time.time;
		}

		protected override void OnUpdate ()
		{
				if (_isComplete) {
						return;
				}
				
				// A zero or negative length completes on the first update.
				if (timeSinceStart >= _seconds) {
						Complete ();
				}
		}
		
		public static PauseAction Create (float seconds)
		{
				return new PauseAction () {
						_seconds = seconds
				};
		}
}
