/*
 * An action that destroys a given playroom item as soon as it starts.
 */
using UnityEngine;

public class PlayroomItemDeleteAction : AbstractAction
{	
	private AbstractPlayroomItem _playroomItem;
	
	public override void Start()
	{
		// Stop runs before the item and its states are destroyed, and the reference is dropped
		// afterwards.
		Stop();
			
		_playroomItem.Destroy();
		_playroomItem = null;
	}
	
	protected override void OnDestroy()
	{
		_playroomItem = null;
	}
	
	public static PlayroomItemDeleteAction Create(AbstractPlayroomItem playroomItem)
	{
		return new PlayroomItemDeleteAction(){_playroomItem = playroomItem};
	}	
}
