/*
 * Gives a MonoBehaviour state-machine behaviour by forwarding every IStateManager call to its own
 * SimpleStateManager and passing events to that manager's current state.
 */
using UnityEngine;

public class SimpleStateGameObject : MonoBehaviour, IEventHandler, IStateManager
{	
	#region protected
	protected SimpleStateManager stateManager = SimpleStateManager.Create();
	#endregion
	
	#region IStateManager
	
	public IState GetState(string stateType)
	{
		return stateManager.GetState(stateType);
	}
	
	public void SetState(string stateType)
	{
		stateManager.SetState(stateType);
	}
	
	public void AddState(IState state)
	{
		stateManager.AddState(state);
	}
	
	public void RemoveState(IState state)
	{
		stateManager.RemoveState(state);
	}
	#endregion
	
	#region IEventHandler
	
	/// <summary>
	/// States are registered with the inner manager, so any transitions they trigger call SetState
	/// on that manager, not on this component.
	/// </summary>
	public virtual void HandleEvent(object sender, GenericEventArgs e)
	{
		if(stateManager.currentState != null)
		{
			stateManager.currentState.HandleEvent(sender, e);
		}
	}
	#endregion		
}
