/*
 * A room-level playroom item that owns the playroom items nested under it. Awake marks it ROOM and
 * gathers those items. Destroy cascades to the current room state and to each gathered child
 * before the base teardown runs. isReady defers to the current state when that state is a playroom
 * state, and is false otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class Playroom : AbstractPlayroomItem {

	#region public

	public string playroomName = string.Empty;
	public List<AbstractPlayroomItem> children = new List<AbstractPlayroomItem>();

	#endregion

	#region private

	private AbstractPlayroomState _currentPlayroomState {
		get { return _currentState as AbstractPlayroomState; }
	}

	#endregion

	#region override and implements

	public override bool isReady {
		get {
			// Not ready while no playroom state is current.
			return _currentPlayroomState != null && _currentPlayroomState.isReady;
		}
	}

	// Use this for initialization
	void Awake () {

		_playroomItemType = PlayroomItemType.ROOM;

		// The results include this object's own component and leave out inactive children, which
		// is why the check below is needed.
		AbstractPlayroomItem[] playroomItems = GetComponentsInChildren<AbstractPlayroomItem>();
		
		foreach (AbstractPlayroomItem playroomItem in playroomItems) {

			if(playroomItem.gameObject != gameObject)
			{
				children.Add(playroomItem);
			}
		}
	}

	#endregion
	
	public override void Destroy ()
	{
		if(_currentPlayroomState != null)
		{
			_currentPlayroomState.Destroy();
		}
		
		foreach (AbstractPlayroomItem playroomItem in children) {
			playroomItem.Destroy();
		}
		
		children.Clear();
		children = null;
		
		base.Destroy ();
	}

	public static Playroom Create()
	{
		// Awake runs during AddComponent on a GameObject that has no children yet, so children
		// starts empty.
		Playroom playroom = new GameObject("Playroom").AddComponent<Playroom>();

		return playroom;
	}
}
