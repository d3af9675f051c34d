/*
 * Runs a game-over screen with one item, which ends either on a touchpad tap on that item or after
 * a timeout, whichever comes first. Update highlights the item while the crosshair points at it.
 * FixedUpdate accumulates time and, like the tap handler, calls BroadcastComplete, which raises
 * the static ClickHandler with a "clicked" GenericEventArgs.
 */
using UnityEngine;
using System;

public class MenuGameOverController : MonoBehaviour {
	public static event EventHandler ClickHandler;

	private static MenuGameOverController _instance;
	public static MenuGameOverController Instance {
		get {
			return MenuGameOverController._instance;
		}
	}

	public string clickClipName = "Click_001";

	public MenuItemController menuItemController;
	public Collider menuItemCollider;
	private bool isMenuItemHighlighted;

	private Crosshair3D _crosshair;
	public Texture crosshairTexture;
	public Vector2 crosshairTextureSize = new Vector2 (0.2f, 0.2f);

	private float elapsedTime;
	/// <summary>
	/// Seconds before the screen completes on its own.
	/// </summary>
	private float maxWaitTime = 5.0F;
	
	private bool isComplete;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake () {
		MenuGameOverController._instance = this;

		TouchpadManager.Create();
		TouchpadManager.TouchHandler += HandleTouchHandler;

		InitCrosshair();
	}

	void OnDestroy() {
		TouchpadManager.TouchHandler -= HandleTouchHandler;
		
		MenuGameOverController._instance = null;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		// The highlight follows the crosshair every frame; HighlightMenuItem writes to the item
		// only on a change.
		HighlightMenuItem (IsMenuItemCollided);
	}

	void FixedUpdate() {
		// In FixedUpdate, Time.deltaTime is the fixed step, so this counts seconds. Past the limit
		// it calls BroadcastComplete on every step, and after one succeeds, isComplete makes the
		// rest return early.
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= maxWaitTime) {
			BroadcastComplete();
		}
	}
	
	private bool IsMenuItemCollided {
		get {
			RaycastHit hit = _crosshair.GetRaycastHit();
			return hit.collider == menuItemCollider;
		}
	}
	
	private void HighlightMenuItem(bool shouldHighlight) {
		if (isMenuItemHighlighted && !shouldHighlight) {	
			isMenuItemHighlighted = false;
			
			menuItemController.isHighlighted = shouldHighlight;
		}
		else if (!isMenuItemHighlighted && shouldHighlight) {
			isMenuItemHighlighted = true;
			
			menuItemController.isHighlighted = shouldHighlight;
		}
	}

	private void InitCrosshair() {
		GameObject crosshairContainer = new GameObject();
		crosshairContainer.transform.parent = gameObject.transform;
		crosshairContainer.AddComponent<Crosshair3D>();
		
		_crosshair = crosshairContainer.GetComponent<Crosshair3D>();
		_crosshair.cameraController = GameObject.FindObjectOfType<OVRCameraRig>();
		
		_crosshair.texture = crosshairTexture;
		_crosshair.textureSize = crosshairTextureSize;
		
		_crosshair.Init();
	}
	
	private void HandleTouchHandler (object sender, EventArgs e) {
		TouchpadManager.TouchArgs touchArgs = e as TouchpadManager.TouchArgs;

		if (touchArgs.TouchType == TouchpadManager.TouchEvent.Down && IsMenuItemCollided) {
			AudioManager.PlayClipAtPosition (clickClipName, gameObject.transform.position);

			// Removed before completing, so later taps do nothing; removing it again in OnDestroy
			// has no effect.
			TouchpadManager.TouchHandler -= HandleTouchHandler;
			
			BroadcastComplete ();
		}
	}

	private void BroadcastComplete() {
		// Guards against the touch and the timeout both completing, so ClickHandler fires at most
		// once; a touch before anyone listens leaves the timeout to end the screen.
		if (isComplete) {
			return;
		}

		GenericEventArgs args = new GenericEventArgs("clicked");
		if (ClickHandler != null) {
			ClickHandler (null, args);
			
			isComplete = true;
		}
	}
}
