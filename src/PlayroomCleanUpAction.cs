/// <summary>
/// An AbstractAction subclass that adds nothing beyond an empty constructor.
/// </summary>
public class PlayroomCleanUpAction : AbstractAction {
    public PlayroomCleanUpAction() {
    }
}
