/*
 * Animates one score type into the result screen's meter and may award one star. OnStart shows the
 * icon and label, adds the clamped score to meterUI.percentage and starts the meter sound.
 * OnFixedUpdate waits for the meter animation to finish, stops the sound, and compares the star
 * count from the meter with MenuResult.starScore. It either stops or first waits starWaitDuration
 * before adding a star.
 */
using UnityEngine;

public class MenuResultScoreAction : AbstractAction {
	public static MenuResultScoreAction Create(MenuResult menuResult, LevelScoreType scoreType)
	{
		MenuResultScoreAction action = new MenuResultScoreAction();
		action._menuResult = menuResult;
		action._scoreType = scoreType;
		return action;
	}

	private MenuResult _menuResult;
	private LevelScoreType _scoreType;
	
	private float score;
	private float elapsedTime;
	
	public float starWaitDuration = 0.2F;
	private bool hasCheckedStarScore;
	private bool isShowingStar;

	private AudioSource audioSource;

	protected override void OnStart()
	{
		elapsedTime = 0;

		this._menuResult.menuIconController.SetIcon (this._scoreType);

		if (this._scoreType == LevelScoreType.Offense) {
			this.score = this._menuResult.levelScoreData.offenseScore;

			this._menuResult.scoreTextString = "Offense";
		}
		else if (this._scoreType == LevelScoreType.Defense) {
			this.score = this._menuResult.levelScoreData.defenseScore;

			this._menuResult.scoreTextString = "Defense";
		}
		else if (this._scoreType == LevelScoreType.Time) {
			this.score = this._menuResult.levelScoreData.timeScore;

			this._menuResult.scoreTextString = "Time";
		}
		else {
			// An unknown score type ends the step immediately with an empty label.
			this.Stop();

			this._menuResult.scoreTextString = string.Empty;
			return;
		}

		// Clamped to 0.01..1, so a zero or negative score still adds 0.01 to the meter.
		if (this.score < 0.01f) {
			this.score = 0.01f;
		}
		else if (this.score > 1) {
			this.score = 1f;
		}

		this.hasCheckedStarScore = false;
		this.isShowingStar = false;

		this._menuResult.meterUI.isAnimating = true;
		// Added rather than assigned, so successive score actions fill the same meter.
		this._menuResult.meterUI.percentage += this.score;

		this.audioSource = AudioManager.PlayClipAtPosition (this._menuResult.soundMeter, this._menuResult.gameObject.transform.position);
	}

	protected override void OnFixedUpdate() {
		// Nothing happens until the meter animation reaches its target.
		if (this._menuResult.meterUI.animPercent >= 1) {

			if (this.audioSource != null) {
				AudioManager.StopAudioSource(this.audioSource);
				this.audioSource = null;
			}

			if (this.hasCheckedStarScore) {
				if (this.isShowingStar) {
					this.elapsedTime += Time.deltaTime;
					
					// SmoothStep clamps, so fadeValue reaches 1 once elapsedTime reaches
					// starWaitDuration (0.2 s by default).
					float value = this.elapsedTime / this.starWaitDuration;			
					float fadeValue = Mathf.SmoothStep (0f, 1f, value);
					
					if (fadeValue >= 1f) {					
						// At most one star is added per action, even when the meter earns more.
						this._menuResult.starScore ++;

						AudioManager.PlayClipAtPosition(this._menuResult.soundStar, this._menuResult.gameObject.transform.position);

						this.Stop ();					
					}
				}
				else {
					this.Stop();
				}
			}
			else {
				this.hasCheckedStarScore = true;

				float divisions = 3f;
				// Thirds of the meter give stars: a percentage of 0.7 gives floor(2.1) = 2, so
				// with starScore 1 a star is shown.
				int newStarScore = Mathf.FloorToInt(this._menuResult.meterUI.percentage * divisions);

				if (newStarScore > this._menuResult.starScore) {
					this.isShowingStar = true;
				}
				else {
					this.Stop();
				}
			}
		}
	}
	
	protected override void OnStop()
	{
		if (this.audioSource != null) {
			AudioManager.StopAudioSource(this.audioSource);
			this.audioSource = null;
		}
	}

	protected override void OnDestroy() {
		this._menuResult = null;
	}
}
