/// <summary>
/// Names the actions an NPC can take; None comes first, so it is the default value.
/// </summary>
public enum NPCActionType
{
	None,
	Attack,
	Duck,
	Jump,
	MoveNextStation,
	Pause,
	Random,
	Taunt,
	WaitVisible
}
