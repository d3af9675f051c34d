/// <summary>
/// Type-safe set of event names for the controller state machines. The private constructor makes
/// the eleven static fields the only instances, and ToString returns the stored name, which is what
/// AddTransition and GenericEventArgs receive. Because it is a class, null can be passed where an
/// event is optional, as the find-enemy action's overload allows. Each name is the same as its
/// field name.
/// </summary>
public sealed class PlayerControllerStateEventType {
    private readonly string name;
    
    private PlayerControllerStateEventType(string name) {
        this.name = name;
    }
	#region singletonsStatic
	public static readonly PlayerControllerStateEventType ActionCancel = new PlayerControllerStateEventType("ActionCancel");
	public static readonly PlayerControllerStateEventType ActionComplete = new PlayerControllerStateEventType("ActionComplete");
	public static readonly PlayerControllerStateEventType AttackRequest = new PlayerControllerStateEventType("AttackRequest");
	public static readonly PlayerControllerStateEventType DuckRequest = new PlayerControllerStateEventType("DuckRequest");
	public static readonly PlayerControllerStateEventType JumpRequest = new PlayerControllerStateEventType("JumpRequest");
	public static readonly PlayerControllerStateEventType MoveRequest = new PlayerControllerStateEventType("MoveRequest");
	public static readonly PlayerControllerStateEventType SleepRequest = new PlayerControllerStateEventType("SleepRequest");
	public static readonly PlayerControllerStateEventType TauntRequest = new PlayerControllerStateEventType("TauntRequest");
	public static readonly PlayerControllerStateEventType WaitRequest = new PlayerControllerStateEventType("WaitRequest");
	public static readonly PlayerControllerStateEventType WaitVisibleRequest = new PlayerControllerStateEventType("WaitVisibleRequest");
	public static readonly PlayerControllerStateEventType AwakenRequest = new PlayerControllerStateEventType("AwakenRequest");
	#endregion
    public override string ToString() {
        return name;
    }
}
