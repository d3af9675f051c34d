/// <summary>
/// Base of every action: Start runs OnStart, Stop and Complete end the action once and tell the
/// parent container.
/// </summary>
public abstract class AbstractAction : IAction {

	#region protected
	protected bool _isComplete;
	protected IActionContainer _parent;
	#endregion

	#region IAction

	public bool isComplete {
		get{ return _isComplete; }
	}

	public IActionContainer parent {
		get{ return _parent; }
		set{ _parent = value; }
	}

	public virtual void Start()
	{
		_isComplete = false;
		OnStart();
	}

	public virtual void Update()
	{
		OnUpdate();
	}

	public virtual void FixedUpdate()
	{
		OnFixedUpdate();
	}

	/// <summary>
	/// Ends the action once; a second call, after the state that owns it has stopped it, does
	/// nothing.
	/// </summary>
	public virtual void Stop()
	{
		if(_isComplete)
		{
			return;
		}

		_isComplete = true;
		OnStop();

		if(_parent != null)
		{
			_parent.ActionComplete(this);
		}
	}

	public virtual void Complete()
	{
		Stop();
	}

	public virtual void Destroy()
	{
		OnDestroy();
		_parent = null;
	}

	#endregion

	#region overridables

	protected virtual void OnStart()
	{
	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnFixedUpdate()
	{
	}

	protected virtual void OnStop()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	#endregion
}
