/*
 * Keeps a GameObject that persists across scene loads and pumps TouchpadManager every frame. It
 * forwards OnDisable to TouchpadManager and subscribes a touch callback once the scene starts.
 */
using UnityEngine;

public sealed class TouchpadManagerHelper : MonoBehaviour
{		
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start ()
	{
		TouchpadManager.TouchHandler += LocalTouchEventCallback;
	}
	
	void Update ()
	{
		TouchpadManager.Update();
	}

	public void OnDisable ()
	{
		TouchpadManager.OnDisable();
	}
	
	private void LocalTouchEventCallback (object sender, System.EventArgs args)
	{
		// The cast assumes TouchpadManager raises TouchArgs; any other EventArgs type throws
		// InvalidCastException.
		TouchpadManager.TouchArgs touchArgs = (TouchpadManager.TouchArgs)args;

		switch (touchArgs.TouchType)
		{
		case TouchpadManager.TouchEvent.SingleTap:
			break;
		case TouchpadManager.TouchEvent.Left:
			break;
		case TouchpadManager.TouchEvent.Right:
			break;
		case TouchpadManager.TouchEvent.Up:
			break;
		case TouchpadManager.TouchEvent.Down:
			break;
		}
	}
}
