/*
 * Drives the end-of-level result screen. A singleton MonoBehaviour shows level and score text, a
 * row of star animators, a meter and a crosshair, and runs a small state machine. Start builds a
 * single default state whose action player runs an init action, then offense, defense and time
 * score actions separated by pauses, then a finish action. Each action is given this instance so
 * it can update the UI. Events and physics steps are forwarded to the current state, and
 * BroadcastComplete notifies static CompleteHandler subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuResult : MonoBehaviour, IEventHandler, IStateManager
{
	private static MenuResult _instance;
	public static MenuResult Instance
	{
		get { return _instance; }
	}
	
	public static event System.EventHandler CompleteHandler;
	
	public Text levelText;
	public Text levelShadowText;
	public Text scoreText;
	
	public List<GameObject> stars = new List<GameObject>();
	[SerializeField]
	private int _starScore = 0;
	public int starScore
	{
		get { return _starScore; }
		set
		{
			_starScore = value;
			for (int i = 0; i < stars.Count; ++i)
			{
				GameObject star = stars[i];
				Animator starAnimator = star.GetComponent<Animator>();
				// Stars whose index is below the score are shown and the rest hidden, while a
				// negative score shows every star. For example, starScore 2 with three stars shows
				// stars 0 and 1 and hides star 2. Each star needs an Animator.
				if (i < _starScore || _starScore < 0)
				{
					starAnimator.SetBool("isShowing", true);
				}
				else
				{
					starAnimator.SetBool("isShowing", false);
				}
			}
		}
	}
	
	[SerializeField]
	private string _levelTextString;
	public string levelTextString
	{
		get { return _levelTextString; }
		set
		{
			_levelTextString = value;
			levelText.text = _levelTextString;
			levelShadowText.text = _levelTextString;
		}
	}
	
	[SerializeField]
	private string _scoreTextString;
	public string scoreTextString
	{
		get { return _scoreTextString; }
		set
		{
			_scoreTextString = value;
			scoreText.text = _scoreTextString;
		}
	}
	
	private Animator animator;
	[SerializeField]
	private bool _isHighlighted = false;
	public bool isHighlighted
	{
		get { return _isHighlighted; }
		set
		{
			// The animator is told only when the value changes, so repeating the same value does
			// not re-set it. This relies on Awake having already fetched the animator.
			if (_isHighlighted != value)
			{
				animator.SetBool("isHighlighted", value);
			}
			_isHighlighted = value;
		}
	}
	
	public MenuIconController menuIconController;
	public MeterUI meterUI;
	
	public LevelScoreData levelScoreData;
	
	public Crosshair3D crosshair;
	public Texture crosshairTexture;
	public Vector2 crosshairTextureSize = new Vector2(0.2f, 0.2f);
	
	public Collider collider;
	
	public string soundStar = "Positive_006";
	public string soundSuperStar = "Positive_005";
	public string soundGood = "Positive_007";
	public string soundMeter = "Beep_001";
	public string soundClick = "Click_001";
	
	private void Awake()
	{
		// The last MenuResult to wake becomes Instance, and OnDestroy clears it, so Instance is
		// null once this screen is gone.
		_instance = this;
		animator = gameObject.GetComponent<Animator>();
		collider = gameObject.GetComponent<Collider>();
	}
	
	private void Start()
	{
		// Because this runs in Start, every object's Awake has run, including this one's lookup of
		// the animator, before SetState starts the first state.
		InitStateMachine();
	}
	
	private void OnDestroy()
	{
		_instance = null;
		
		animator = null;
	}
	
	#region State machine
	
	protected AbstractMenuResultState _currentState;
	
	protected Dictionary<string, AbstractMenuResultState> stateDictionary = new Dictionary<string, AbstractMenuResultState>();
	
	private void InitStateMachine()
	{
		MenuResult instance = this;
		
		// default
		IState defaultState = MenuResultState.Create(
			MenuResultStateType.DefaultState,
			instance);
		
		// init
		defaultState.actionPlayer.AddAction(
			MenuResultInitAction.Create(
				instance));
		
		// The pause values in this sequence sum to 1.8: one 0.3 before the first score and three
		// 0.5 pauses after the scores.
		defaultState.actionPlayer.AddAction(
			PauseAction.Create(0.3f));
		
		// first score
		defaultState.actionPlayer.AddAction(
			MenuResultScoreAction.Create(
				instance, LevelScoreType.Offense));
		
		defaultState.actionPlayer.AddAction(
			PauseAction.Create(0.5f));
		
		// second score
		defaultState.actionPlayer.AddAction(
			MenuResultScoreAction.Create(
				instance, LevelScoreType.Defense));
		
		defaultState.actionPlayer.AddAction(
			PauseAction.Create(0.5f));
		
		// third score
		defaultState.actionPlayer.AddAction(
			MenuResultScoreAction.Create(
				instance, LevelScoreType.Time));
		
		defaultState.actionPlayer.AddAction(
			PauseAction.Create(0.5f));
		
		// finish
		defaultState.actionPlayer.AddAction(
			MenuResultFinishAction.Create(
				instance));
		
		// The state must be added before SetState is called, because SetState ignores any name
		// that is not in the dictionary.
		instance.AddState(defaultState);
		instance.SetState(defaultState.Name);
	}
	
	#endregion
	
	public void InitCrosshair()
	{
		// Builds a child object with a Crosshair3D, links it to the first OVRCameraRig found in
		// the scene, and applies the configured texture and size before Init.
		GameObject crosshairObject = new GameObject();
		crosshairObject.transform.parent = gameObject.transform;
		
		crosshairObject.AddComponent<Crosshair3D>();
		crosshair = crosshairObject.GetComponent<Crosshair3D>();
		
		// camera controller
		crosshair.cameraController = (OVRCameraRig) FindObjectOfType(typeof(OVRCameraRig));
		
		crosshair.texture = crosshairTexture;
		crosshair.textureSize = crosshairTextureSize;
		
		crosshair.Init();
	}
	
	public void BroadcastComplete()
	{
		// Subscribers receive a null sender and a "complete" GenericEventArgs; with no
		// subscribers, nothing happens.
		if (CompleteHandler != null)
		{
			GenericEventArgs e = new GenericEventArgs("complete");
			CompleteHandler(null, e);
		}
	}
	
	#region IStateManager implementation
	
	public AbstractMenuResultState currentState
	{
		get { return _currentState; }
	}
	
	public IState GetState(string stateType)
	{
		IState state = null;
		if (stateDictionary.ContainsKey(stateType))
		{
			state = stateDictionary[stateType];
		}
		
		return state;
	}
	
	public void SetState(string stateType)
	{
		if (stateDictionary.ContainsKey(stateType))
		{
			AbstractMenuResultState newState = stateDictionary[stateType];
			
			// stop old state
			if (_currentState != newState)
			{
				if (_currentState != null)
				{
					_currentState.Stop();
				}
				
				_currentState = newState;
			}
			
			// Start runs even when the requested state is already current, so setting the same
			// name again restarts that state without calling Stop first.
			_currentState.Start();
		}
	}
	
	public void AddState(IState state)
	{
		state.stateManager = this;
		// Dictionary.Add throws if the name is already registered, and a state that is not an
		// AbstractMenuResultState is stored as null.
		stateDictionary.Add(state.Name, state as AbstractMenuResultState);
	}
	
	public void RemoveState(IState state)
	{
		state.stateManager = null;
		stateDictionary.Remove(state.Name);
	}
	
	#endregion
	
	#region IEventHandler implementation
	
	public virtual void HandleEvent(object sender, GenericEventArgs e)
	{
		// Events that arrive before Start has set a state are dropped.
		if (_currentState == null)
		{
			return;
		}
		
		_currentState.HandleEvent(sender, e);
	}
	
	#endregion
	
	private void FixedUpdate()
	{
		if (_currentState == null)
		{
			return;
		}
		
		_currentState.FixedUpdate();
	}
	
	private void OnApplicationQuit()
	{
		if (_currentState != null)
		{
			_currentState.OnApplicationQuit();
		}
	}
}
