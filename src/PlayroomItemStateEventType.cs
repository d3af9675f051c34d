/// <summary>
/// Acts as a closed string enum of event type names for playroom item transitions. The private
/// constructor limits the values to the static instances. ToString returns the name, which suits
/// the string keys that State.AddTransition takes. Equals is not overridden, so two values are
/// equal only when they are the same instance. ActionComplete yields the same text as
/// PlayroomStateEventType.ActionComplete.
/// </summary>
public sealed class PlayroomItemStateEventType {
	private readonly string name;
	private PlayroomItemStateEventType(string name) {
		this.name = name;
	}
	
	public static readonly PlayroomItemStateEventType ActionComplete = new PlayroomItemStateEventType("ActionComplete");
	public static readonly PlayroomItemStateEventType ActionFail = new PlayroomItemStateEventType("ActionFail");
	public static readonly PlayroomItemStateEventType ActionSuccess = new PlayroomItemStateEventType("ActionSuccess");
	public static readonly PlayroomItemStateEventType HideRequest = new PlayroomItemStateEventType("HideRequest");
	public static readonly PlayroomItemStateEventType HighlightRequest = new PlayroomItemStateEventType("HighlightRequest");
	public static readonly PlayroomItemStateEventType InitRequest = new PlayroomItemStateEventType("InitRequest");
	public static readonly PlayroomItemStateEventType RemoveRequest = new PlayroomItemStateEventType("RemoveRequest");
	public static readonly PlayroomItemStateEventType ShowRequest = new PlayroomItemStateEventType("ShowRequest");
	
	public override string ToString() {
		return name;
	}
}
