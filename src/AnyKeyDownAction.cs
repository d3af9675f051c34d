/*
 * A waiting action that stops itself on the first frame any key or mouse button goes down.
 */
using UnityEngine;

public class AnyKeyDownAction : AbstractAction
{
	public AnyKeyDownAction ()
	{
	}

	protected override void OnUpdate ()
	{
		if (Input.anyKeyDown) {
				Stop ();
		}
	}
	
	public static AnyKeyDownAction Create ()
	{
			AnyKeyDownAction action = new AnyKeyDownAction ();
			return action;
	}
}
