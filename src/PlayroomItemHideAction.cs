/*
 * An action that hides a playroom item by disabling every Renderer on the item and its active
 * descendants.
 */
using UnityEngine;

public class PlayroomItemHideAction : AbstractAction
{	
	private AbstractPlayroomItem _playroomItem;
	
	protected override void OnStart()
	{
		Renderer[] renderers = _playroomItem.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer r in renderers)
		{
			r.enabled = false;
		}
		
		// Stop is called inside OnStart, so the action finishes during the same start.
		Stop();
	}
	
	protected override void OnDestroy()
	{
		_playroomItem = null;
	}
	
	public static PlayroomItemHideAction Create(AbstractPlayroomItem playroomItem)
	{
		return new PlayroomItemHideAction(){_playroomItem = playroomItem};
	}	
}
