/// <summary>
/// Closed set of controller state names in the same pattern: a private constructor, eleven static
/// instances and ToString returning the name. PlayerControllerState.Create uses that string as the
/// state's name and the controllers use it as transition targets, so both sides agree as long as
/// they go through these instances. Init is where the NPC machine starts.
/// </summary>
public sealed class PlayerControllerStateType {
    private readonly string name;
    
    private PlayerControllerStateType(string name) {
        this.name = name;
    }
	#region singletonsStatic

    public static readonly PlayerControllerStateType Init = new PlayerControllerStateType("Init");

	public static readonly PlayerControllerStateType Default = new PlayerControllerStateType("Default");
	
	public static readonly PlayerControllerStateType Attacking = new PlayerControllerStateType("Attacking");
	public static readonly PlayerControllerStateType Ducking = new PlayerControllerStateType("Ducking");
	public static readonly PlayerControllerStateType FindingEnemy = new PlayerControllerStateType("FindingEnemy");
    public static readonly PlayerControllerStateType Jumping = new PlayerControllerStateType("Jumping");
	public static readonly PlayerControllerStateType Moving = new PlayerControllerStateType("Moving");
    public static readonly PlayerControllerStateType Sleeping = new PlayerControllerStateType("Sleeping");
	public static readonly PlayerControllerStateType Taunting = new PlayerControllerStateType("Taunting");
	public static readonly PlayerControllerStateType Waiting = new PlayerControllerStateType("Waiting");
	public static readonly PlayerControllerStateType WaitingVisible = new PlayerControllerStateType("WaitingVisible");

	#endregion
    public override string ToString() {
        return name;
    }
}
