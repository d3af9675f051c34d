/// <summary>
/// A type-safe string enum of animator events; ActionComplete is the same string as the
/// controller's, so either type's name matches the other's transitions.
/// </summary>
public sealed class PlayerAnimatorStateEventType {
    private readonly string name;
    
    private PlayerAnimatorStateEventType(string name) {
        this.name = name;
    }
	#region singletonsStatic
	public static readonly PlayerAnimatorStateEventType ActionComplete = new PlayerAnimatorStateEventType("ActionComplete");
	#endregion
    public override string ToString() {
        return name;
    }
}
