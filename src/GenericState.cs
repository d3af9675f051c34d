/*
 * A plain State whose Create factory only sets the name that managers key it by.
 */
using UnityEngine;

public class GenericState : State {
	
	public static GenericState Create(string name)
	{
		return new GenericState () {
			_name = name,
		};
	}
}
