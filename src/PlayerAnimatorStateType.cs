/// <summary>
/// A type-safe string enum of animator states; the controller's actions compare these names with the
/// animator's current state.
/// </summary>
public sealed class PlayerAnimatorStateType {
    private readonly string name;
    
    private PlayerAnimatorStateType(string name) {
        this.name = name;
    }
	#region singletonsStatic
	public static readonly PlayerAnimatorStateType Default = new PlayerAnimatorStateType("Default");
	public static readonly PlayerAnimatorStateType Attacking = new PlayerAnimatorStateType("Attacking");
	public static readonly PlayerAnimatorStateType Ducking = new PlayerAnimatorStateType("Ducking");
	public static readonly PlayerAnimatorStateType Taunting = new PlayerAnimatorStateType("Taunting");
	public static readonly PlayerAnimatorStateType HitReacting = new PlayerAnimatorStateType("HitReacting");
	public static readonly PlayerAnimatorStateType Recovering = new PlayerAnimatorStateType("Recovering");
	/// <summary>
	/// Down is the state at zero health; the player leaves it only once its health is above 0 again.
	/// </summary>
	public static readonly PlayerAnimatorStateType Down = new PlayerAnimatorStateType("Down");
	#endregion
    public override string ToString() {
        return name;
    }
}
