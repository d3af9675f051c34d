///<summary>
///Specifies the type of Controller you want attached the player
///</summary>
public enum PlayerControllerType
{
	/// <summary>
	/// Input source that drives a player.
	/// </summary>
	None, //Not yet specified
	Keyboard, //Keyboard controller - no look controls
	Mouse, //Mouse controller - same as Unity Mouse Look
	NPC, //NPC that moves between stations and can randomly attack
	Oculus,
}
