/*
 * Base for result-menu states: holds the owning MenuResult and offers empty hooks that MenuResult
 * forwards on each physics step and on quit.
 */
using UnityEngine;

public class AbstractMenuResultState : State
{
	#region implemented abstract members of AbstractState
	
	protected MenuResult _menuResult;
	public MenuResult menuResult
	{
		get { return _menuResult; }
		set { _menuResult = value; }
	}
	
	public virtual void SetStateTypeName(MenuResultStateType type)
	{
		_name = type.ToString();
	}
	
	#endregion
	
	public virtual void FixedUpdate()
	{
	}
	
	public virtual void OnApplicationQuit()
	{
	}
}
