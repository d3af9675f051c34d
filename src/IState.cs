/// <summary>
/// Contract for a named state with an action player, an owning manager and transitions from event
/// types to states.
/// </summary>
public interface IState : IEventHandler {
	
	string Name {get;}
	ActionPlayer actionPlayer{get;}
	IStateManager stateManager{get; set;}
	
	void AddTransition(string eventType, string toStateType);
	
	void RemoveTransition(string eventType);
	
	void Start ();
	void Stop ();
	void Destroy();
}
