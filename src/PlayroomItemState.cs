/*
 * A state named from a PlayroomItemStateType; for example, HideState gives the name "HideState".
 */
using UnityEngine;

public class PlayroomItemState : State {

	public static PlayroomItemState Create(PlayroomItemStateType type)
	{
		return new PlayroomItemState () {
			_name = type.ToString()
		};
	}
}
