/*
 * Shows all levels at once as a grid of child items, filling item i from levelDatas[i] with a
 * one-based level number, stars and a screenshot. Assigning levelDatas redraws the grid. Any
 * touchpad Down event, wherever the crosshair points, plays a click, removes the handler and
 * raises the static SelectHandler once. The SelectArgs it passes keeps its default field values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuGridController : MonoBehaviour {
	public class SelectArgs : EventArgs {
		public LevelData levelData;
		public int index;
	}

	public static event EventHandler SelectHandler;
	
	private static MenuGridController _instance;
	public static MenuGridController Instance {
		get {
			return MenuGridController._instance;
		}
	}

	private MenuItemController[] _menuItemControllers;

	//Screenshot
	public Texture defaultScreenshotTexture;
	
	public List<TextureData> screenshots = new List<TextureData>(); // used for inspector
	/// <summary>
	/// Built from screenshots in Awake; a repeated name makes Dictionary.Add throw.
	/// </summary>
	public Dictionary<string, TextureData> screenshotsDic = new Dictionary<string, TextureData>();
	
	
	//LevelData
	private List<LevelData> _levelDatas = new List<LevelData>();
	public List<LevelData> levelDatas {
		get {
			return _levelDatas;
		}
		set {
			// No selection index is kept; the new list is simply drawn.
			_levelDatas = value;
			
			Draw ();
		}
	}

	private Crosshair3D _crosshair;
	public Texture crosshairTexture;
	public Vector2 crosshairTextureSize = new Vector2 (0.2f, 0.2f);
	
	public MenuHintController menuHint;

	private MenuItemController lastMenuItemController;

	public string musicClipName = "Theme_002";
	public string clickClipName = "Click_001";

	private AudioSource musicAudioSource;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake () {
		MenuGridController._instance = this;
		
		foreach (TextureData textureData in screenshots) {
			screenshotsDic.Add(textureData.name, textureData);
		}
		
		// The order of controllers found here is the grid order that Draw fills.
		_menuItemControllers = gameObject.GetComponentsInChildren<MenuItemController>();
		for(int i = 0; i < _menuItemControllers.Length; i++) {
			MenuItemController menuItemController = _menuItemControllers[i];
			menuItemController.gameObject.SetActive(false);
		}

		TouchpadManager.Create();
		TouchpadManager.TouchHandler += HandleTouchHandler;
		
		InitCrosshair();
	}

	public void StartMusic() {
		// Plays the theme without a fade-in; OnDestroy stops the returned source.
		musicAudioSource = AudioManager.PlayClipAtPosition(musicClipName, gameObject.transform.position);
	}

	void OnDestroy() {
		TouchpadManager.TouchHandler -= HandleTouchHandler;
		
		MenuGridController._instance = null;
		
		AudioManager.StopAudioSource(musicAudioSource);
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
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
	
	private void Draw (){
		for(int i = 0; i < _menuItemControllers.Length; i++) {
			MenuItemController menuItemController = _menuItemControllers[i];
			
			// Items past the end of the list are hidden, also those that an earlier, longer list showed.
			if (_levelDatas.Count < i+1) {
				menuItemController.gameObject.SetActive(false);
				continue;
			}
			else {
				menuItemController.gameObject.SetActive(true);
				LevelData levelData = _levelDatas[i];				
												
				// isUnlocked is set before score because the score setter hides stars on locked
				// items. isFullVersionOnly is not written here, so each item keeps its earlier
				// value.
				menuItemController.isUnlocked = levelData.isUnlocked;
				if (levelData.isUnlocked) {
					menuItemController.score = levelData.hiscore;
				}		
				
				// One-based label: levelDatas[0] is shown as Level 1.
				menuItemController.level = i + 1;
				
				Texture screenshotTexture = defaultScreenshotTexture;
				if (screenshotsDic.ContainsKey(levelData.sceneName)) {
					TextureData textureData = screenshotsDic [levelData.sceneName];
					screenshotTexture = textureData.texture;
				}
				menuItemController.screenshot.texture = screenshotTexture;
			}
		}
	}
	
	private void HandleTouchHandler (object sender, EventArgs e) {
		TouchpadManager.TouchArgs touchArgs = e as TouchpadManager.TouchArgs;
		
		if (touchArgs.TouchType == TouchpadManager.TouchEvent.Down) {
			AudioManager.PlayClipAtPosition (clickClipName, gameObject.transform.position);

			// Removed before raising the event, so one tap selects once.
			TouchpadManager.TouchHandler -= HandleTouchHandler;

			// levelData stays null and index stays 0.
			SelectArgs selectArgs = new SelectArgs();	
			
			if (SelectHandler != null) {
				SelectHandler (null, selectArgs);
			}
		}
	}
}
