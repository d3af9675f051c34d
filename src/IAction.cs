/// <summary>
/// Contract for an updatable step that starts, stops, reports completion and knows its container.
/// </summary>
public interface IAction : IUpdatable
{
	bool isComplete{
		get;
	}
	
	IActionContainer parent{
		get;
		set;
	}
	
	void Start ();
	void Stop ();
	void Destroy();
}
