/// <summary>
/// A closed string enum of playroom state names, DefaultState and InitState, which
/// PlayroomState.Create uses to name a state.
/// </summary>
public sealed class PlayroomStateType {
	private readonly string name;
	private PlayroomStateType(string name) {
		this.name = name;
	}
	
	public static readonly PlayroomStateType DefaultState = new PlayroomStateType("DefaultState");
	public static readonly PlayroomStateType InitState = new PlayroomStateType("InitState");

	public override string ToString() {
		return name;
	}
}
