/*
 * A state manager that also exposes its item type, main GameObject, current state and start state
 * name.
 */
using UnityEngine;

public interface IPlayroomItem : IStateManager {
	
	PlayroomItemType PlayroomItemType{get;}
	
	GameObject mainGameObject{
		get;
		set;
	}

	IState currentState{
		get;
	}
	
	string startStateType{
		get;
		set;
	}
		
	void HandleEvent(object sender, GenericEventArgs e);
	void Destroy();
}
