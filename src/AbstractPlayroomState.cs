/*
 * A state tied to a Playroom and named from a PlayroomStateType; isReady needs the playroom to be
 * set and checks that its mainGameObject is non-null.
 */
using UnityEngine;

public class AbstractPlayroomState : State
{
	protected Playroom _playroom;
	
	public Playroom playroom {
		get{ return _playroom; }
		set{ _playroom = value; }
	}
	
	public virtual void SetStateTypeName(PlayroomStateType type)
	{
		_name = type.ToString();
	}
	
	public bool isReady{
		get { return _playroom.mainGameObject != null; }
	}

	public override void Destroy ()
	{
		base.Destroy ();
	}
}
