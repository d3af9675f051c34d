/*
 * A plain-object state machine keyed by state name, with the same rules for registering, looking
 * up and switching states as AbstractPlayroomItem, but with no GameObject.
 */
using System.Collections.Generic;

public class SimpleStateManager : IStateManager
{
	#region protected
	protected IState _currentState;
	protected Dictionary<string, IState>  stateDictionary = new Dictionary<string, IState>();
	#endregion
	
	#region IStateManager
	
	public IState currentState {
		get{ return _currentState; }
	}
	
	public IState GetState(string stateType)
	{
		IState state = null;
		
		if (stateDictionary.ContainsKey(stateType)) {
			state = stateDictionary[stateType];
		}
		
		return state;
	}
	
	/// <summary>
	/// Unknown names do nothing. With A current, SetState("B") stops A and then starts B, while
	/// SetState("A") skips Stop and restarts A.
	/// </summary>
	public void SetState(string stateType)
	{
		if (stateDictionary.ContainsKey(stateType)) {
			IState newState = stateDictionary[stateType];
			
			if (_currentState != newState) {
				if (_currentState != null) {
					_currentState.Stop();	
				}
				
				_currentState = newState;
			}
			
			_currentState.Start();
		}		
	}
	
	public void AddState(IState state)
	{
		state.stateManager = this;
		// A duplicate name throws from Dictionary.Add, but the back-reference is set first, so a
		// rejected state still points here.
		stateDictionary.Add(state.Name, state);
	}
	
	public void RemoveState(IState state)
	{
		state.stateManager = null;
		stateDictionary.Remove(state.Name);
	}
	
	#endregion
	
	public static SimpleStateManager Create()
	{
		return new SimpleStateManager();
	}
}
