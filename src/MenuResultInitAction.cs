/*
 * First result-screen step: copies GameManager's last level score into MenuResult, sets a
 * one-based "Level N Complete!" title and stops at once.
 */
using UnityEngine;

public class MenuResultInitAction : AbstractAction {
	public static MenuResultInitAction Create(MenuResult menuResult)
	{
		MenuResultInitAction action = new MenuResultInitAction();
		action._menuResult = menuResult;
		return action;
	}

	private MenuResult _menuResult;

	protected override void OnStart()
	{
		this._menuResult.levelScoreData = GameManager.Instance.lastLevelScoreData;

		int levelText = this._menuResult.levelScoreData.level + 1;
		this._menuResult.levelTextString = "Level " + levelText + " Complete!";

		this.Stop ();
	}
	
	protected override void OnDestroy() {
		this._menuResult = null;
	}
}
