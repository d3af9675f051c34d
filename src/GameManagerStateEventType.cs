/*
 * A fixed set of game-manager event names. The class is sealed with a private constructor, so only
 * the static instances below can exist. ToString returns the stored name, which
 * AbstractGameManagerState.StartGame wraps in GenericEventArgs as event text.
 */
using UnityEngine;

public sealed class GameManagerStateEventType
{
	/// <summary>
	/// Set once by the constructor and returned by ToString.
	/// </summary>
	private readonly string name;
	
	private GameManagerStateEventType(string name)
	{
		this.name = name;
	}

	/// <summary>
	/// Each instance's string is the same as its field name.
	/// </summary>
	public static readonly GameManagerStateEventType ActionComplete = new GameManagerStateEventType("ActionComplete");
	public static readonly GameManagerStateEventType CancelLevel  = new GameManagerStateEventType("CancelLevel");
	public static readonly GameManagerStateEventType LevelComplete = new GameManagerStateEventType("LevelComplete");
	public static readonly GameManagerStateEventType LevelFail = new GameManagerStateEventType("LevelFail");
	public static readonly GameManagerStateEventType PlayNextLevel = new GameManagerStateEventType("PlayNextLevel");
    public static readonly GameManagerStateEventType StartLevel = new GameManagerStateEventType("StartLevel");
	public static readonly GameManagerStateEventType StartMenu = new GameManagerStateEventType("StartMenu");
	public static readonly GameManagerStateEventType StartTutorial = new GameManagerStateEventType("StartTutorial");

	public override string ToString()
	{
		return name;
	}
}
