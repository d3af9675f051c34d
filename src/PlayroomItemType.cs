/// <summary>
/// A closed string enum of item kinds: DEFAULT, ROOM and PLAYER_CONTAINER, whose ToString gives
/// default, room and playerContainer.
/// </summary>
public sealed class PlayroomItemType {
	private readonly string name;
	private PlayroomItemType(string name) {
		this.name = name;
	}

	public static readonly PlayroomItemType DEFAULT = new PlayroomItemType ("default");
	public static readonly PlayroomItemType ROOM = new PlayroomItemType ("room");
	public static readonly PlayroomItemType PLAYER_CONTAINER = new PlayroomItemType ("playerContainer");

	public override string ToString() {
		return name;
	}
}
