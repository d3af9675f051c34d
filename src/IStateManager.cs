/// <summary>
/// Contract for registering states and switching between them by state name.
/// </summary>
public interface IStateManager {
	
	IState GetState(string stateType);
	void SetState(string stateType);
	
	void AddState(IState state);
	void RemoveState(IState state);	
}
