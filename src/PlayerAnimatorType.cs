///<summary>
///Specifies the type of Animator you want attached the player
///</summary>
public enum PlayerAnimatorType
{
	None,
	Avatar,
	FirstPerson,
	Vehicle
}
