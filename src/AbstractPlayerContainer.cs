/*
 * A playroom item for one player. It holds Inspector stats, sound-name lists and anchor
 * transforms, plus the controller and animator components that drive it. On Awake it passes its
 * serialized controller and animator types back through their setters, which adds those components
 * to the same GameObject, and it records the starting health as the default. Changing either type
 * later destroys an existing component whose type differs and adds a new one. Destroy removes both
 * components before the base cleanup runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractPlayerContainer : AbstractPlayroomItem
{
	#region playerType
	
	protected PlayerType _playerType;
	
	#endregion
	
	#region controller
	
	protected AbstractPlayerController _playerController;
	[SerializeField]
	protected PlayerControllerType _playerControllerType;
	
	#endregion
	
	#region animator
	
	protected AbstractPlayerAnimator _playerAnimator;
	[SerializeField]
	protected PlayerAnimatorType _playerAnimatorType;
	
	#endregion
	
	public bool isLocalPlayer = false;
	
	protected float _defaultHealth;
	
	public Transform projectileAimTransform;
	public Transform projectileSpawnPoint;
	public GameObject projectilePlaceholder;
	public Transform duckPoint;
	
	public GameObject starParticleSystem;
	public GameObject zzzsParticleSystem;
	public GameObject burstParticleSystem;
	
	public Transform translateTarget;
	public Transform rotateTarget;
	
	#region Inspector variables
	
	public string gameName = "player";
	
	public float health = 3f;
	public float speed = 1f;
	public float strength = 1f;
	
	public List<string> soundThrow = new List<string>();
	public List<string> soundWalk = new List<string>();
	public List<string> soundTurn = new List<string>();
	public List<string> soundBlock = new List<string>();
	public List<string> soundHit = new List<string>();
	public List<string> soundBodyFall = new List<string>();
	public List<string> soundDizzy = new List<string>();
	public List<string> soundRecover = new List<string>();
	public List<string> soundLaugh = new List<string>();
	public List<string> soundNearDeath = new List<string>();
	public List<string> soundDeath = new List<string>();
	
	#endregion
	
	public List<AbstractPlayerContainer> enemies = new List<AbstractPlayerContainer>();
	
	#region AbstractPlayroomItem overrides
	
	public override PlayroomItemType PlayroomItemType
	{
		get { return PlayroomItemType.PLAYER_CONTAINER; }
	}
	
	#endregion
	
	#region getters and setters
	
	public virtual PlayerType playerType
	{
		get { return _playerType; }
		set { _playerType = value; }
	}
	
	public virtual AbstractPlayerController playerController
	{
		get { return _playerController; }
		set { _playerController = value; }
	}
	
	public virtual PlayerControllerType playerControllerType
	{
		get { return _playerControllerType; }
		set
		{
			_playerControllerType = value;
			
			// remove old controller
			if (playerController != null && playerController.controllerType != _playerControllerType)
			{
				Destroy(playerController);
			}
			
			// This runs on every assignment, including the one in Awake, so the field always
			// points at the controller added most recently.
			playerController = AbstractPlayerController.AddComponent(gameObject, _playerControllerType);
		}
	}
	
	public virtual AbstractPlayerAnimator playerAnimator
	{
		get { return _playerAnimator; }
		set { _playerAnimator = value; }
	}
	
	public virtual PlayerAnimatorType playerAnimatorType
	{
		get { return _playerAnimatorType; }
		set
		{
			_playerAnimatorType = value;
			
			// remove old animator
			if (playerAnimator != null && playerAnimator.playerAnimatorType != _playerAnimatorType)
			{
				Destroy(playerAnimator);
			}
			
			// As with the controller, the field is reassigned on every set, so it always refers to
			// the animator added last.
			playerAnimator = AbstractPlayerAnimator.AddComponent(gameObject, _playerAnimatorType);
		}
	}
	
	public virtual float defaultHealth
	{
		get { return _defaultHealth; }
		set { _defaultHealth = value; }
	}
	
	public override GameObject mainGameObject
	{
		get { return _mainGameObject; }
		set
		{
			// if we had set the prefab, and we're setting a instance later, destroy the prefab
			if (_mainGameObject != null || value == null)
			{
				// Destruction happens only when an old object exists and a different non-null
				// object replaces it. Assigning null just clears the reference, and the first
				// assignment destroys nothing.
				if (_mainGameObject != value && value != null)
				{
					Destroy(_mainGameObject);
				}
			}
			
			_mainGameObject = value;
		}
	}
	
	#endregion
	
	#region methods
	
	public override void Destroy()
	{
		// Both components are destroyed and their fields cleared before base.Destroy, so the
		// container keeps no references to them afterwards.
		Destroy(_playerAnimator);
		_playerAnimator = null;
		
		Destroy(_playerController);
		_playerController = null;
		
		base.Destroy();
	}
	
	#endregion
	
	private void Awake()
	{
		_playroomItemType = PlayroomItemType.PLAYER_CONTAINER;
		
		// Assigning each serialized type back to itself runs the property setters, and those
		// setters are what add the controller and animator components. Without these lines neither
		// component would exist.
		playerControllerType = _playerControllerType;
		playerAnimatorType = _playerAnimatorType;
		
		// Captures the Inspector health, 3 unless overridden, so defaultHealth keeps the starting
		// value even after health later drops.
		defaultHealth = health;
	}
}
