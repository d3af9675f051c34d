/*
 * A base state that maps event types to target state names and asks its manager to switch when a
 * matching event arrives. Its action player is created lazily and registered with
 * GenericUpdateManager on first access. The player is started, stopped or destroyed only once it
 * exists.
 */
using System;
using System.Collections.Generic;

public abstract class State : IEventHandler, IState {

	#region protected
	protected string _name;
	protected ActionPlayer _actionPlayer;
	protected IStateManager _stateManager;
	protected Dictionary<string, string> transitionDictionary = new Dictionary<string, string> ();
	#endregion

	#region IState
	
	public virtual string Name {
		get{ return _name; }
	}
	
	public virtual ActionPlayer actionPlayer{
		get{
			// Reading this property is what creates and registers the player; Start and Stop below
			// never create one.
			if(_actionPlayer == null)
			{
				_actionPlayer =  new ActionPlayer();
				GenericUpdateManager.Add(_actionPlayer);
			}
			
			return _actionPlayer;
		}
	}
	
	public virtual IStateManager stateManager{
		get{return _stateManager;}
		set{_stateManager = value;}
	}
	
	public virtual void AddTransition(string eventType, string toStateType){
		// Adding a second transition for the same event type throws.
		transitionDictionary.Add(eventType, toStateType);
	}
	
	public virtual void RemoveTransition(string eventType){
		transitionDictionary.Remove(eventType);
	}
	
	#endregion
	
	#region IEventHandler
	
	public virtual void HandleEvent (object sender, GenericEventArgs e)
	{
		string eventType = e.Type;
		
		bool containsTransition = transitionDictionary.ContainsKey(eventType);
		
		if(containsTransition)
		{
			string toStateType = transitionDictionary[eventType];
			
			// A state not yet added to a manager, or already removed from one, ignores its
			// transitions.
			if(stateManager != null)
			{
				stateManager.SetState(toStateType);
			}
		}
	}
	
	public virtual void Start (){
		
		if(_actionPlayer != null)
		{
			_actionPlayer.Start();
		}
	}
	
	public virtual void Stop (){
		
		if(_actionPlayer != null)
		{
			_actionPlayer.Stop();
		}
	}
	
	public virtual void Destroy(){
		
		if(_actionPlayer != null)
		{
			GenericUpdateManager.Remove(_actionPlayer);
			_actionPlayer.Destroy();
		}
	}
	#endregion
}
