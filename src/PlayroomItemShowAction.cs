/*
 * An action that shows a playroom item by enabling every Renderer on the item and its active
 * descendants.
 */
using UnityEngine;

public class PlayroomItemShowAction : AbstractAction
{	
	private AbstractPlayroomItem _playroomItem;
	
	protected override void OnStart()
	{
		Renderer[] renderers = _playroomItem.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer r in renderers)
		{
			r.enabled = true;
		}
		
		// Stop is called inside OnStart, so the action finishes during the same start.
		Stop();
	}
	
	protected override void OnDestroy()
	{
		_playroomItem = null;
	}
	
	public static PlayroomItemShowAction Create(AbstractPlayroomItem playroomItem)
	{
		return new PlayroomItemShowAction(){_playroomItem = playroomItem};
	}	
}
