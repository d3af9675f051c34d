using System.Collections.Generic;

/// <summary>
/// Plays its actions one after another; the next one starts as soon as the current one completes.
/// </summary>
public class ActionPlayer : IActionContainer, IUpdatable {

	#region protected
	protected List<IAction> _actions = new List<IAction>();
	protected int _currentIndex = -1;
	protected bool _isPlaying;
	#endregion

	public bool isPlaying {
		get{ return _isPlaying; }
	}

	private IAction currentAction {
		get{ return (_currentIndex >= 0 && _currentIndex < _actions.Count) ? _actions[_currentIndex] : null; }
	}

	/// <summary>
	/// Starts from the first action, also while playing: the running action is stopped first.
	/// </summary>
	public void Start()
	{
		Stop();

		_isPlaying = true;
		PlayAction(0);
	}

	/// <summary>
	/// Stops playing before stopping the current action, so its ActionComplete starts nothing.
	/// </summary>
	public void Stop()
	{
		_isPlaying = false;

		IAction action = currentAction;
		if(action != null && !action.isComplete)
		{
			action.Stop();
		}
	}

	public void Destroy()
	{
		Stop();

		foreach(IAction action in _actions)
		{
			action.Destroy();
		}

		_actions.Clear();
		_currentIndex = -1;
	}

	private void PlayAction(int index)
	{
		_currentIndex = index;

		if(index >= _actions.Count)
		{
			_isPlaying = false;
			return;
		}

		_actions[index].Start();
	}

	#region IActionContainer

	public void AddAction(IAction action)
	{
		action.parent = this;
		_actions.Add(action);
	}

	public void AddAction(IAction action, int index)
	{
		action.parent = this;
		_actions.Insert(index, action);
	}

	public void RemoveAction(IAction action)
	{
		action.parent = null;
		_actions.Remove(action);
	}

	public void ActionComplete(IAction action)
	{
		if(_isPlaying && action == currentAction)
		{
			PlayAction(_currentIndex + 1);
		}
	}

	#endregion

	#region IUpdatable

	public void Update()
	{
		IAction action = currentAction;
		if(_isPlaying && action != null)
		{
			action.Update();
		}
	}

	public void FixedUpdate()
	{
		IAction action = currentAction;
		if(_isPlaying && action != null)
		{
			action.FixedUpdate();
		}
	}

	#endregion
}
