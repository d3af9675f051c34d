/*
 * Concrete game-manager state; Create makes one, names it after the given type and attaches the
 * GameManager.
 */
using UnityEngine;

public class GameManagerState : AbstractGameManagerState
{	
	public GameManagerState ()
	{
	}

	public static AbstractGameManagerState Create(GameManagerStateType type, GameManager gameManager)
	{
		AbstractGameManagerState state = new GameManagerState();
		state.SetStateTypeName(type);
		state.gameManager = gameManager;
		
		return state;
	}

}
