using System;
using UnityEngine;

/// <summary>
/// Turns the headset's touchpad, which reaches Unity as mouse button 0 and the mouse position, into
/// one event per touch: a single tap, or the main direction of a swipe.
/// </summary>
public static class TouchpadManager
{
	public enum TouchEvent
	{
		SingleTap,
		Left,
		Right,
		Up,
		Down
	}

	public class TouchArgs : EventArgs
	{
		public TouchEvent TouchType;

		public TouchArgs (TouchEvent touchType)
		{
			TouchType = touchType;
		}
	}

	public static event EventHandler TouchHandler;

	/// <summary>
	/// A touch that moves less than this, in pixels, is a tap.
	/// </summary>
	public static float minSwipeDistance = 50f;

	private static TouchpadManagerHelper helper;
	private static bool isTouching;
	private static Vector3 touchStartPosition;

	/// <summary>
	/// Makes the one helper object that drives Update every frame; later calls add nothing.
	/// </summary>
	public static void Create ()
	{
		if (helper == null) {
			helper = new GameObject ("TouchpadManagerHelper").AddComponent<TouchpadManagerHelper> ();
		}
	}

	public static void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			isTouching = true;
			touchStartPosition = Input.mousePosition;
		}
		else if (isTouching && Input.GetMouseButtonUp (0)) {
			isTouching = false;

			Vector3 swipe = Input.mousePosition - touchStartPosition;
			TouchEvent touchType;

			if (swipe.magnitude < minSwipeDistance) {
				touchType = TouchEvent.SingleTap;
			}
			else if (Mathf.Abs (swipe.x) > Mathf.Abs (swipe.y)) {
				touchType = swipe.x > 0 ? TouchEvent.Right : TouchEvent.Left;
			}
			else {
				touchType = swipe.y > 0 ? TouchEvent.Up : TouchEvent.Down;
			}

			if (TouchHandler != null) {
				TouchHandler (null, new TouchArgs (touchType));
			}
		}
	}

	/// <summary>
	/// Forgets a touch in progress.
	/// </summary>
	public static void OnDisable ()
	{
		isTouching = false;
	}
}
