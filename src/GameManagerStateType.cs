/*
 * Game-manager state identifiers, built the same way as the event types: a private constructor,
 * static readonly instances and a ToString that returns the stored name. SetStateTypeName copies
 * that name onto a state.
 */
using UnityEngine;

public sealed class GameManagerStateType
{
	private readonly string name;

	private GameManagerStateType(string name)
	{
		this.name = name;
	}

	public static readonly GameManagerStateType InitState = new GameManagerStateType("InitState");
	public static readonly GameManagerStateType CancelLevelState = new GameManagerStateType("CancelLevelState");
	public static readonly GameManagerStateType GameOverState = new GameManagerStateType("GameOverState");
	public static readonly GameManagerStateType MainMenuState = new GameManagerStateType("MainMenuState");
	public static readonly GameManagerStateType LoadLevelState = new GameManagerStateType("LoadLevelState");
	public static readonly GameManagerStateType PlayLevelState = new GameManagerStateType("PlayLevelState");
	public static readonly GameManagerStateType ShowResultsState = new GameManagerStateType("ShowResultsState");
	/// <summary>
	/// This instance's string is not the same as its field name, so compare names through ToString.
	/// </summary>
	public static readonly GameManagerStateType TutorialState = new GameManagerStateType("TurorialState");

	public override string ToString()
	{
		return name;
	}
}
