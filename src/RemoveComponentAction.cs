/*
 * When started, destroys one component of a given type, preferring the target's own over one on a
 * descendant, then completes in the same call.
 */
using UnityEngine;
using System;

public class RemoveComponentAction : AbstractAction
{
		private GameObject _targetGameObject;
		private Type _componentType;

		public RemoveComponentAction ()
		{
		}

		protected override void OnStart ()
		{
				if (_targetGameObject.GetComponent (_componentType) != null) {
						GameObject.Destroy (_targetGameObject.GetComponent (_componentType));
				}
				else if (_targetGameObject.GetComponentInChildren (_componentType) != null) {
						GameObject.Destroy (_targetGameObject.GetComponentInChildren (_componentType));
				}
				Complete ();
		}
		
		protected override void OnDestroy ()
		{
				_targetGameObject = null;
		}
		
		public static RemoveComponentAction Create (GameObject targetGameObject, Type componentType)
		{
				return new RemoveComponentAction () {
						_targetGameObject = targetGameObject,
						_componentType = componentType
				};
		}
}
