/*
 * Drives a horizontal carousel of menu items for browsing level entries and picking one.
 * _currentIndex is the selection: 0 is a leading How To Play entry, and k stands for levelDatas[k
 * - 1]. Gamepad input in Update and touchpad events change the index, fire an animator trigger and
 * set _isMoving. Update then waits until the animator is back in its starting state before Draw
 * refills every child item for the new index. Selecting the middle item under the crosshair raises
 * the static SelectHandler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
	/// <summary>
	/// For the How To Play entry, levelData is null and index is -1.
	/// </summary>
	public class SelectArgs : EventArgs {
		public LevelData levelData;
		public int index;
	}

	/// <summary>
	/// Static, so subscriptions outlive any one MenuController; it is raised with a null sender.
	/// </summary>
	public static event EventHandler SelectHandler;

	private static MenuController _instance;
	public static MenuController Instance {
		get {
			return MenuController._instance;
		}
	}

	private Animator _animator;
	private MenuItemController[] _menuItemControllers;
	private Collider _middleItemCollider;
	private bool _isMiddleItemHighlighted;
	/// <summary>
	/// Number of slots on each side of the middle one: five child items give 2, so slot 2 is the
	/// middle.
	/// </summary>
	private int _itemPadding;

	private bool _isMoving;
	/// <summary>
	/// Counts Update calls since the last move, so the animator is not checked on the first frame
	/// after a trigger, when it may still report the starting state.
	/// </summary>
	private int _updateCountSinceMove;
	/// <summary>
	/// Full path hash of the animator state current at Awake, treated as the resting state that
	/// ends a move.
	/// </summary>
	private int _defaultPathHash;

	private Crosshair3D _crosshair;
	public Texture crosshairTexture;
	public Vector2 crosshairTextureSize = new Vector2 (0.2f, 0.2f);

	public MenuHintController menuHint;

	//Screenshot
	public Texture defaultScreenshotTexture;

	public List<TextureData> screenshots = new List<TextureData>(); // used for inspector
	/// <summary>
	/// Filled from screenshots in Awake, keyed by TextureData.name and looked up by
	/// LevelData.sceneName.
	/// </summary>
	public Dictionary<string, TextureData> screenshotsDic = new Dictionary<string, TextureData>();


	//LevelData
	private List<LevelData> _levelDatas = new List<LevelData>();
	public List<LevelData> levelDatas {
		get {
			return _levelDatas;
		}
		set {
			// Assigning a list moves the selection to the How To Play entry (0), or to -1 when the
			// list is empty, and redraws at once.
			_levelDatas = value;

			if (_levelDatas.Count > 0) {
				_currentIndex = 0;
			}
			else {
				_currentIndex = -1;
			}

			Draw ();
		}
	}

	/// <summary>
	/// One-based into _levelDatas: 0 is How To Play, and 3 shows levelDatas[2].
	/// </summary>
	private int _currentIndex = -1;
	public int currentIndex {
		get {
			return _currentIndex;
		}
	}

	public LevelData currentItem {
		get {
			// Index 0 gives i = -1, so the How To Play entry yields null.
			int i = _currentIndex - 1;

			if (i >= 0 && i < levelDatas.Count) {
				return levelDatas [i];
			}

			return null;
		}
	}

	public bool isFullVersion;

	public string musicClipName = "Theme_002";
	public string swipeClipName = "Beep_002";
	public string clickClipName = "Click_001";

	private AudioSource musicAudioSource;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake () {
		MenuController._instance = this;

		foreach (TextureData textureData in screenshots) {
			// Dictionary.Add throws if two textures share a name.
			screenshotsDic.Add(textureData.name, textureData);
		}

		_animator = gameObject.GetComponent<Animator>();
		// Read before any trigger is set, so it is the entry state that Update waits to return to.
		_defaultPathHash = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;

		// Slot i of the carousel is the i-th controller found, and every slot starts hidden until
		// Draw runs.
		_menuItemControllers = gameObject.GetComponentsInChildren<MenuItemController>();
		for(int i = 0; i < _menuItemControllers.Length; i++) {
			MenuItemController menuItemController = _menuItemControllers[i];
			menuItemController.gameObject.SetActive(false);
		}
		_itemPadding = _menuItemControllers.Length / 2;

		// Needs at least one child item, or this index is out of range.
		MenuItemController middleMenuItemController = _menuItemControllers[_itemPadding];
		_middleItemCollider = middleMenuItemController.gameObject.GetComponent<Collider>();		

		TouchpadManager.Create();
		TouchpadManager.TouchHandler += HandleTouchHandler;

		InitCrosshair();
	}

	public void StartMusic() {
		// Fades in before playing; SelectMenuItem fades out when an entry is chosen, and OnDestroy
		// stops this source.
		AudioManager.FadeIn();

		musicAudioSource = AudioManager.PlayClipAtPosition(musicClipName, gameObject.transform.position);
	}

	void OnDestroy() {
		AudioManager.StopAudioSource(musicAudioSource);

		TouchpadManager.TouchHandler -= HandleTouchHandler;

		MenuController._instance = null;
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		_updateCountSinceMove++;

		// A move ends after at least one frame, once the animator is back in its resting state.
		// Draw then refills the slots for the new index, and input is accepted again.
		if (_isMoving && _updateCountSinceMove > 1) {
			AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);

			if (stateInfo.fullPathHash == _defaultPathHash) {
				Draw ();

				_isMoving = false;
			}
		}

		if (_isMoving) {
			return;
		}

		// Reached only when idle, so holding the stick steps once per finished animation.
		CheckGamepadInput ();

		HighlightMiddleItem (IsMiddleItemCollided);
	}

	/// <summary>
	/// Public method.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetIndex(int index ) {
		// Takes a zero-based level index and stores it one-based: SetIndex(2) selects
		// levelDatas[2] with _currentIndex 3, and SetIndex(-1) selects How To Play. An index of
		// Count or more is ignored.
		if (index < _levelDatas.Count) {
			_currentIndex = index + 1;
			Draw ();
		}
	}

	private bool IsMiddleItemCollided {
		get {
			RaycastHit hit = _crosshair.GetRaycastHit();
			// True only when the crosshair ray hits the middle slot's collider.
			return hit.collider == _middleItemCollider;
		}
	}

	private void HighlightMiddleItem(bool shouldHighlight) {
		// Writes to the item only when the highlight state changes, not on every frame.
		if (_isMiddleItemHighlighted && !shouldHighlight) {
			_isMiddleItemHighlighted = false;

			MenuItemController menuItemController = _menuItemControllers[_itemPadding];
			menuItemController.isHighlighted = shouldHighlight;
		}
		else if (!_isMiddleItemHighlighted && shouldHighlight) {
			_isMiddleItemHighlighted = true;

			MenuItemController menuItemController = _menuItemControllers[_itemPadding];
			menuItemController.isHighlighted = shouldHighlight;
		}
	}

	private void InitCrosshair() {
		GameObject crosshairContainer = new GameObject();
		crosshairContainer.transform.parent = gameObject.transform;
		crosshairContainer.AddComponent<Crosshair3D>();
		
		_crosshair = crosshairContainer.GetComponent<Crosshair3D>();
		// A child object carries the crosshair, aimed through the first OVRCameraRig found. Init
		// runs after the texture settings are copied.
		_crosshair.cameraController = GameObject.FindObjectOfType<OVRCameraRig>();
		
		_crosshair.texture = crosshairTexture;
		_crosshair.textureSize = crosshairTextureSize;
		
		_crosshair.Init();
	}

	public void MoveNext() {
		int cachedIndex = _currentIndex;

		// At either end, IncrementIndex clamps back to the old value, so no animation or sound
		// starts.
		if (IncrementIndex(1) == cachedIndex) {
			return;
		}

		HighlightMiddleItem (false);

		_animator.SetTrigger("MoveNext");

		_isMoving = true;
		_updateCountSinceMove = 0;
		
		// Slot 0 is hidden for the slide; Draw sets its visibility again when the move ends.
		MenuItemController menuItemController = _menuItemControllers [0];
		menuItemController.gameObject.SetActive (false);

		AudioManager.PlayClipAtPosition (swipeClipName, gameObject.transform.position);
	}
	
	public void MovePrevious() {
		int cachedIndex = _currentIndex;

		if (IncrementIndex(-1) == cachedIndex) {
			return;
		}

		HighlightMiddleItem (false);

		_animator.SetTrigger("MovePrevious");

		_isMoving = true;
		_updateCountSinceMove = 0;
		
		MenuItemController menuItemController = _menuItemControllers [_menuItemControllers.Length - 1];
		menuItemController.gameObject.SetActive (false);

		AudioManager.PlayClipAtPosition (swipeClipName, gameObject.transform.position);
	}

	private int IncrementIndex(int value) {
		// Clamps to 0..Count inclusive: with 3 levels, 3 + 1 becomes 3, and 0 - 1 becomes 0.
		_currentIndex += value;

		if (_currentIndex < 0) {
			_currentIndex = 0;
		}
		else if (_currentIndex > _levelDatas.Count) {
			_currentIndex = _levelDatas.Count;
		}

		return _currentIndex;
	}

	private void SelectMenuItem() {
		AudioManager.PlayClipAtPosition (clickClipName, gameObject.transform.position);

		// Index 0 (How To Play) skips both checks. A locked level, or a full-version-only level
		// without isFullVersion, only plays the click.
		if (currentIndex > 0) {
			if (!currentItem.isUnlocked) {
				return;
			}

			if (currentItem.isFullVersionOnly && !isFullVersion) {
				return;
			}
		}

		AudioManager.FadeOut ();

		SelectArgs args = new SelectArgs ();
		args.levelData = currentItem;
		// Converted back to zero-based, so How To Play reports index -1.
		args.index = currentIndex - 1;
		
		if (SelectHandler != null) {
			SelectHandler (null, args);
		}
	}

	private void Draw (){
		for(int i = 0; i < _menuItemControllers.Length; i++) {
			MenuItemController menuItemController = _menuItemControllers[i];

			// Example with 5 slots (_itemPadding 2), _currentIndex 0 and 3 levels: slots 0 and 1
			// give levelsIndex 0 and 1 and are hidden. Slot 2 gives levelDataIndex -1, How To
			// Play, and slots 3 and 4 show levels 1 and 2. At _currentIndex 3, slots 3 and 4 reach
			// 6 and 7, above Count + 2 = 5, and are hidden.
			int levelsIndex = _currentIndex + i;

			if (levelsIndex < _itemPadding || levelsIndex > _levelDatas.Count + 2) {
				menuItemController.gameObject.SetActive(false);
			}
			else {
				menuItemController.gameObject.SetActive(true);

				int levelDataIndex = levelsIndex - _itemPadding - 1;

				if (levelDataIndex < 0) {
					// The How To Play entry is always unlocked, with no stars, level 0 and the
					// default screenshot.
					menuItemController.isFullVersionOnly = false;
					menuItemController.isUnlocked = true;

					menuItemController.score = -1;

					menuItemController.level = 0;

					menuItemController.screenshot.texture = defaultScreenshotTexture;

					continue;
				}

				DrawMenuItem(menuItemController, levelDataIndex);
			}
		}
	}

	private void DrawMenuItem(MenuItemController menuItem, int levelDataIndex ) {
		LevelData levelData = _levelDatas[levelDataIndex];

		if (isFullVersion) {
			// The full-version flag is set before isUnlocked because MenuItemController's setters
			// read each other.
			menuItem.isFullVersionOnly = false;
		}
		else {
			menuItem.isFullVersionOnly = levelData.isFullVersionOnly;
		}

		menuItem.isUnlocked = levelData.isUnlocked;
		// A locked item keeps its old score, but the isUnlocked setter has already hidden its
		// stars.
		if (levelData.isUnlocked) {
			menuItem.score = levelData.hiscore;
		}		

		menuItem.level = levelDataIndex + 1;

		Texture screenshotTexture = defaultScreenshotTexture;
		if (screenshotsDic.ContainsKey(levelData.sceneName)) {
			TextureData textureData = screenshotsDic [levelData.sceneName];
			screenshotTexture = textureData.texture;
		}
		menuItem.screenshot.texture = screenshotTexture;
	}

	private void CheckGamepadInput() {
		float horizontal = Input.GetAxis ("Horizontal");

		// Any non-zero axis value counts as a step.
		if (horizontal > 0) {
			MoveNext ();
			menuHint.Hide ();
		}
		else if(horizontal < 0) {
			MovePrevious ();
			menuHint.Hide ();
		}

		// Selection happens on release of Fire1, and only with the crosshair on the middle item.
		if (Input.GetButtonUp ("Fire1") && IsMiddleItemCollided) {
			SelectMenuItem ();
		}
	}

	private void HandleTouchHandler (object sender, EventArgs e) {
		// Touches, like the gamepad in Update, are ignored while the carousel is animating.
		if (_isMoving) {
			return;
		}

		TouchpadManager.TouchArgs touchArgs = e as TouchpadManager.TouchArgs;

		// Right and Left step the carousel; Down selects only with the crosshair on the middle
		// item.
		if (touchArgs.TouchType == TouchpadManager.TouchEvent.Right) {
			MoveNext ();
			menuHint.Hide ();
		}
		else if (touchArgs.TouchType == TouchpadManager.TouchEvent.Left) {
			MovePrevious ();
			menuHint.Hide ();
		}
		else if (touchArgs.TouchType == TouchpadManager.TouchEvent.Down && IsMiddleItemCollided) {
			SelectMenuItem ();
		}
	}
}
