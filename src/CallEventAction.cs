/*
 * Sends a named GenericEventArgs to an event handler when started, with the action itself as
 * sender, then completes within the same start call.
 */
using UnityEngine;


public class CallEventAction : AbstractAction
{
		private IEventHandler _eventTarget;
		private string _eventName;

		public CallEventAction ()
		{
		}
		
		protected override void OnStart ()
		{
			// These args carry an empty data table.
			GenericEventArgs handlerArgs = new GenericEventArgs (_eventName);
			_eventTarget.HandleEvent (this, handlerArgs);
			
			Complete ();
		}
		
		protected override void OnDestroy ()
		{
				_eventTarget = null;
		}
		
		public static CallEventAction Create (IEventHandler eventTarget, string eventName)
		{
				return new CallEventAction () {
						_eventTarget = eventTarget,
						_eventName = eventName
				};
		}
}
