/*
 * Base for game-manager states. It holds the GameManager, sets the inherited _name from a
 * GameManagerStateType, and offers FixedUpdate and OnApplicationQuit as empty hooks to override.
 */
using UnityEngine;

public class AbstractGameManagerState : State
{
	protected GameManager _gameManager;
	
	public AbstractGameManagerState() 
	{		
	}
	
	public GameManager gameManager 
	{
		get { return _gameManager; }
		set
		{
			_gameManager = value;
		}
	}
	
	public virtual void SetStateTypeName(GameManagerStateType type)
	{
		_name = type.ToString();
	}
	
	public virtual void FixedUpdate()
	{
		
	}
	
	public virtual void OnApplicationQuit()
	{	
			
	}

    public virtual void StartGame()
    {
		// Passes the StartLevel name to the inherited HandleEvent.
		GenericEventArgs goToNextStateEvent = new GenericEventArgs(GameManagerStateEventType.StartLevel.ToString());
		HandleEvent(this, goToNextStateEvent);
	}	
    }
