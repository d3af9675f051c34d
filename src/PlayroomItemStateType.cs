/// <summary>
/// A closed string enum of playroom item state names whose private constructor fixes the six
/// values. ToString yields the name that PlayroomItemState.Create stores and that state managers
/// key by. Values compare by reference, because Equals is not overridden.
/// </summary>
public sealed class PlayroomItemStateType {
	private readonly string name;
	private PlayroomItemStateType(string name) {
		this.name = name;
	}
	
	public static readonly PlayroomItemStateType DefaultState = new PlayroomItemStateType("DefaultState");
	public static readonly PlayroomItemStateType HideState = new PlayroomItemStateType("HideState");
	public static readonly PlayroomItemStateType HighlightState = new PlayroomItemStateType("HighlightState");
	public static readonly PlayroomItemStateType InitState = new PlayroomItemStateType("InitState");
	public static readonly PlayroomItemStateType RemoveState = new PlayroomItemStateType("RemoveState");
	public static readonly PlayroomItemStateType ShowState = new PlayroomItemStateType("ShowState");

	public override string ToString() {
		return name;
	}
}
