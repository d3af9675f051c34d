/*
 * A concrete playroom state; Create names it from the type and binds the playroom, so isReady
 * works straight away.
 */
using UnityEngine;

public class PlayroomState : AbstractPlayroomState
{
	public static AbstractPlayroomState Create(PlayroomStateType type, Playroom playroom)
	{
		AbstractPlayroomState state = new PlayroomState();

		state.SetStateTypeName (type);
		state.playroom = playroom;

		return state;
	}
}
