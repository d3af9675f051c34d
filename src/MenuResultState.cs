/*
 * Concrete result-menu state; Create names it from the given type and links it to the owning
 * MenuResult.
 */
using UnityEngine;

public class MenuResultState : AbstractMenuResultState
{
	public static AbstractMenuResultState Create(MenuResultStateType type, MenuResult menuResult)
	{
		AbstractMenuResultState state = new MenuResultState();
		state.SetStateTypeName(type);
		state.menuResult = menuResult;
		
		return state;
	}
}
