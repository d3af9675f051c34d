/*
 * Final step of the result screen: picks the message for the next level, unlocks that level if
 * needed, then waits for a touchpad tap or five seconds before calling
 * MenuResult.BroadcastComplete. Meanwhile OnUpdate highlights the result while the crosshair ray
 * hits MenuResult.collider.
 */
using System;
using UnityEngine;

public class MenuResultFinishAction : AbstractAction {
	public static MenuResultFinishAction Create(MenuResult menuResult)
	{
		MenuResultFinishAction action = new MenuResultFinishAction();
		action._menuResult = menuResult;
		return action;
	}

	private MenuResult _menuResult;

	private float elapsedTime;
	private float maxWaitTime = 5.0F;

	protected override void OnStart()
	{
		this._menuResult.scoreTextString = string.Empty;

		// The level in the score data is zero-based, so this is the next level's index: finishing
		// index 2 (shown as Level 3) gives 3 and the text "Level 4 Unlocked!".
		int level = this._menuResult.levelScoreData.level + 1;
		
		GameManager.Instance.currentLevelIndex = level;

		// No entry at that index means the last level was just finished.
		if (GameManager.Instance.gameData.levelDatas.Count <= level) {
			this._menuResult.levelTextString = "You Win!";

			AudioManager.PlayClipAtPosition(this._menuResult.soundSuperStar, this._menuResult.gameObject.transform.position);
		}
		else {
			LevelData levelData = GameManager.Instance.gameData.levelDatas[level];
			
			if (!levelData.isUnlocked) {
				levelData.isUnlocked = true;

				int levelText = level + 1;

				this._menuResult.levelTextString = "Level " + levelText + " Unlocked!";

				AudioManager.PlayClipAtPosition(this._menuResult.soundSuperStar, this._menuResult.gameObject.transform.position);
			}
			else {
				// The next level was already unlocked, so only the plain message and sound play.
				this._menuResult.levelTextString = "Good Job!";

				AudioManager.PlayClipAtPosition(this._menuResult.soundGood, this._menuResult.gameObject.transform.position);
			}
		}

		this.elapsedTime = 0;

		TouchpadManager.Create();
		TouchpadManager.TouchHandler += HandleTouchHandler;
		
		this._menuResult.InitCrosshair();
	}
	
	protected override void OnStop()
	{
		TouchpadManager.TouchHandler -= HandleTouchHandler;
	}
	
	protected override void OnUpdate() {
		RaycastHit hit = this._menuResult.crosshair.GetRaycastHit();
		bool isHighlighted = (hit.collider == this._menuResult.collider);
		this._menuResult.isHighlighted = isHighlighted;


		this.elapsedTime += Time.deltaTime;
		// Timing out ends the step the same way a tap does.
		if (this.elapsedTime >= this.maxWaitTime) {
			this.Stop();
			this._menuResult.BroadcastComplete();
		}
	}
	
	protected override void OnDestroy() {
		this._menuResult = null;
	}

	private void HandleTouchHandler (object sender, EventArgs e) {
		TouchpadManager.TouchArgs touchArgs = e as TouchpadManager.TouchArgs;
		
		// Any Down event ends the step, wherever the crosshair points. The handler is removed
		// first so one tap completes once.
		if (touchArgs.TouchType == TouchpadManager.TouchEvent.Down) {
			TouchpadManager.TouchHandler -= HandleTouchHandler;

			AudioManager.PlayClipAtPosition (this._menuResult.soundClick, Vector3.zero);

			this.Stop();
			this._menuResult.BroadcastComplete();
		}
	}
}
