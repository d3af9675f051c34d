/*
 * Implements a playroom item as a Unity component that is also a state machine keyed by state
 * name. AddState points each state's stateManager back at this item, so the state's own
 * transitions can call SetState here. HandleEvent passes events only to the current state. Destroy
 * tears down every registered state, then destroys the main GameObject and this item's own
 * GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractPlayroomItem : MonoBehaviour, IEventHandler, IPlayroomItem {
	
	#region protected
	
	protected IPlayroomItem _parent;

	protected IState _currentState;
	protected string _startStateType;
	
	protected bool _isReady;
	
	protected GameObject _mainGameObject;
	
	protected PlayroomItemType _playroomItemType = PlayroomItemType.DEFAULT;
	
	/// <summary>
	/// Keyed by IState.Name, so adding a second state with the same name makes AddState throw.
	/// </summary>
	protected Dictionary<string, IState> stateDictionary = new Dictionary<string, IState>();

	#endregion
	
	#region IPlayroomItem
	
	public IPlayroomItem parent {
		get{ return _parent; }
		set{ _parent = value; }
	}
	
	public virtual PlayroomItemType PlayroomItemType {
		get{ return _playroomItemType; }
	}

	#endregion
	
	#region IEventHandler
	
	public virtual void HandleEvent(object sender, GenericEventArgs e)
	{
		if(_currentState != null)
		{
			_currentState.HandleEvent(sender, e);
		}
	}
	
	public virtual void Destroy()
	{
		foreach(KeyValuePair<string, IState> pair in stateDictionary)
		{
			IState state = pair.Value;
			state.Destroy();
		}
		
		_currentState = null;
		
		// These resolve to Unity's static Object.Destroy overload, not to this parameterless
		// method.
		Destroy(_mainGameObject);
		Destroy(gameObject);
	}
	
	#endregion
		
	#region IStateManager
	
	public IState currentState {
		get{ return _currentState; }
	}
	
	public IState GetState(string stateType)
	{
		IState state = null;
		
		if(stateDictionary.ContainsKey(stateType))
		{
			state = stateDictionary[stateType];
		}
		
		return state;
	}
	
	public string startStateType {
		get{ return _startStateType;}
		set{ _startStateType = value; }
	}
	
	/// <summary>
	/// Unknown names are ignored. Switching from A to B stops A and starts B, while asking for A
	/// when A is already current skips Stop but still calls Start again.
	/// </summary>
	public virtual void SetState(string stateType)
	{
		if(stateDictionary.ContainsKey(stateType))
		{
			IState newState = stateDictionary[stateType];
			
			if(_currentState != newState)
			{
				if(_currentState != null)
				{
					_currentState.Stop();	
				}
				
				_currentState = newState;
			}
			
			_currentState.Start();
		}		
	}
	
	public virtual void AddState(IState state)
	{
		state.stateManager = this;
		stateDictionary.Add(state.Name, state);
	}
	
	public virtual void RemoveState(IState state)
	{
		state.stateManager = null;
		stateDictionary.Remove(state.Name);
	}
	
	#endregion
	
	#region IPlayroomItemVariables
	
	public virtual bool isReady{
		get{ return _isReady; }
	}

	public virtual GameObject mainGameObject{
		get{return _mainGameObject;}
		set{ _mainGameObject = value;}
	}
		
	#endregion	
}
