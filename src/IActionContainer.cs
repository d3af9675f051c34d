/// <summary>
/// Contract for holding actions, optionally at an index, and receiving their completion notices.
/// </summary>
public interface IActionContainer {

	void AddAction(IAction action);
	void AddAction(IAction action, int index);
	void RemoveAction(IAction action);
	
	void ActionComplete(IAction action);
}
