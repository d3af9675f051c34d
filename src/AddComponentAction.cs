/*
 * Adds a component of a given type to a target GameObject when the action starts, unless one is
 * already there, and completes within that same start call.
 */
using UnityEngine;
using System;

public class AddComponentAction : AbstractAction
{
		private GameObject _targetGameObject;
		private Type _componentType;
		public AddComponentAction ()
		{
		}
		
		protected override void OnStart ()
		{
				// Skips adding when one already exists.
				if (_targetGameObject.GetComponent (_componentType) == null) {
						_targetGameObject.AddComponent (_componentType);
				}
				Complete ();
		}
		
		protected override void OnDestroy ()
		{
				_targetGameObject = null;
		}
		
		public static AddComponentAction Create (GameObject targetGameObject, Type componentType)
		{
				return new AddComponentAction () {
						_targetGameObject = targetGameObject,
						_componentType = componentType
				};
		}
}
