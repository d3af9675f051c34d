/// <summary>
/// A closed string enum with a single event name, ActionComplete, whose text matches the item event
/// of the same name.
/// </summary>
public sealed class PlayroomStateEventType {
	private readonly string name;
	private PlayroomStateEventType(string name) {
		this.name = name;
	}
	
	public static readonly PlayroomStateEventType ActionComplete = new PlayroomStateEventType("ActionComplete");

	public override string ToString() {
		return name;
	}
}
