/*
 * Presents one menu entry, with each property setter pushing its value straight into the UI: level
 * text, stars, blackout and padlock, highlight animation and the full-version label. The setters
 * call each other, so the order callers use matters: isFullVersionOnly forces isUnlocked false,
 * and the locked branch of isUnlocked sets score -1. Awake must run first, because it stores the
 * default font size and the start text that unlocking restores.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuItemController : MonoBehaviour {
	private Animator animator;

	public Text levelText;
	public Text levelShadowText;
	private int defaultLevelTextFontSize;

	public Text startText;
	private string startTextString;
	public Text fullVersionOnlyText;

	[SerializeField]
	private int _level;

	[SerializeField]
	private string _levelTextString;
	private int _levelTextFontSize;

	[SerializeField]
	private int _score;

	[SerializeField]
	private bool _isHighlighted;

	[SerializeField]
	private bool _isUnlocked;

	[SerializeField]
	private bool _isFullVersionOnly;

	public RawImage screenshot;
	public RawImage blackout;
	public RawImage padlock;

	public List<GameObject> stars = new List<GameObject>();
	
	public int level {
		get {
			return _level;
		}
		set {
			_level = value;

			// A level of 0 or below labels the How To Play entry, in a font three points smaller
			// than the size read in Awake.
			if (_level > 0) {
				this.levelTextString = "Level " + _level.ToString();
				this.levelTextFontSize = this.defaultLevelTextFontSize;
			}
			else {
				this.levelTextString = "How To Play";
				this.levelTextFontSize = this.defaultLevelTextFontSize - 3;
			}		
		}
	}

	private string levelTextString {
		get {
			return _levelTextString;
		}
		set {
			_levelTextString = value;
			
			this.levelText.text = _levelTextString;
			this.levelShadowText.text = _levelTextString;
		}
	}

	private int levelTextFontSize {
		get {
			return _levelTextFontSize;
		}
		set {
			this.levelText.fontSize = value;
			this.levelShadowText.fontSize = value;
		}
	}
	
	public int score {
		get {
			return _score;
		}
		set {
			_score = value;

			// Stars are hidden for a negative score or a locked item. Otherwise the first score
			// stars are turned 180° around Y and the rest face forward; score 2 with three stars
			// turns stars 0 and 1.
			for (int i = 0; i < this.stars.Count; i++) {
				GameObject star = this.stars[i];

				if (_score < 0 || !this._isUnlocked) {
					star.gameObject.SetActive(false);
				}
				else if (i < _score) {
					star.gameObject.SetActive(true);
					star.transform.eulerAngles = new Vector3(0, 180, 0);
				}
				else {
					star.gameObject.SetActive(true);
					star.transform.eulerAngles = Vector3.zero;
				}
			}
		}
	}

	public bool isHighlighted {
		get {
			return _isHighlighted;
		}
		set {
			_isHighlighted = value;

			animator.SetBool("isHighlighted", _isHighlighted);
		}
	}

	public bool isUnlocked {
		get {
			return _isUnlocked;
		}
		set {
			_isUnlocked = value;

			// A full-version-only item stays blacked out even when set unlocked.
			if (_isUnlocked && !this._isFullVersionOnly) {
				this.blackout.gameObject.SetActive(false);
				this.padlock.gameObject.SetActive(false);

				this.startText.text = this.startTextString;
			}
			else {
				this.blackout.gameObject.SetActive(true);
				this.padlock.gameObject.SetActive(true);

				this.startText.text = string.Empty;
				
				// A score of -1 hides every star.
				this.score = -1;
			}
		}
	}

	public bool isFullVersionOnly {
		get {
			return _isFullVersionOnly;
		}
		set {
			_isFullVersionOnly = value;

			if (_isFullVersionOnly) {
				// Runs the locked branch of isUnlocked, so a later isUnlocked = true cannot clear
				// the blackout while this flag holds.
				this.isUnlocked = false;

				this.fullVersionOnlyText.gameObject.SetActive(true);
			}
			else {
				this.fullVersionOnlyText.gameObject.SetActive(false);
			}
		}
	}

	void Awake() {
		this.animator = gameObject.GetComponent<Animator> (); // Get reference to Animator

		this.defaultLevelTextFontSize = this.levelText.fontSize;
		// The start text from the scene is kept so the isUnlocked setter can restore it after
		// emptying it.
		this.startTextString = this.startText.text;
	}

	void OnDestroy() {
		this.animator = null;
	}
	
}
