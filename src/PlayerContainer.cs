/// <summary>
/// The player that the scenes hold; AbstractPlayerContainer gives it all it needs.
/// </summary>
public class PlayerContainer : AbstractPlayerContainer {
}
