/*
 * Plays level 1 to its results or game-over screen and checks the scores, the saved hiscore and
 * unlock, and what each screen shows and when it ends. ToLevel1 starts the world from a save and
 * picks level 1. ToResults builds on it by zeroing the computer player's health, and ToGameOver by
 * raising a LevelFail event. Each test then advances the world with World.ToState, World.Until and
 * the Commands input helpers until a state, scene, text or clip appears.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level to its end, the results screen and the game-over screen.
public class LevelTests
{
	/// <summary>
	/// True when any audio source plays a clip by that name, such as the menu theme.
	/// </summary>
	internal static bool Playing(string clip)
	{
		return Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
	}

	// Starts the game and swipes down on the menu's middle card, level 1, once the menu listens.
	internal static void ToLevel1(GameData saved = null)
	{
		World.Start(saved ?? World.Returning());
		Play.ToMenu();
		Play.Pick();
	}

	/// <summary>
	/// The first container that is not the local player; First throws if there is none.
	/// </summary>
	internal static PlayerContainer Npc()
	{
		return Object.FindObjectsOfType<PlayerContainer>().First(p => !p.isLocalPlayer);
	}

	/// <summary>
	/// Reads the file at World.SavePath back, so asserts check what was written to disk rather than
	/// the live GameData.
	/// </summary>
	internal static GameData Saved()
	{
		using (FileStream file = File.OpenRead(World.SavePath)) {
			return (GameData)new BinaryFormatter().Deserialize(file);
		}
	}

	// Wins level 1 at once by putting its computer player down, then gives the results these scores.
	static MenuResult ToResults(GameData saved, LevelScoreData scores = null)
	{
		ToLevel1(saved);
		Npc().health = 0;
		World.ToState(GameManagerStateType.ShowResultsState, 1);
		// Given scores replace the computed ones once the results state is reached; without them
		// the game's own scores show.
		if (scores != null) {
			World.Game.lastLevelScoreData = scores;
		}
		World.Until(() => MenuResult.Instance != null && MenuResult.Instance.levelText.text != "");
		return MenuResult.Instance;
	}

	static MenuGameOverController ToGameOver()
	{
		ToLevel1();
		World.Game.HandleEvent(null, new GenericEventArgs(GameManagerStateEventType.LevelFail.ToString()));
		World.Until(() => MenuGameOverController.Instance != null);
		return MenuGameOverController.Instance;
	}

	[Fact]
	public void LevelWonByThrowsIsScoredThenResultsShow()
	{
		ToLevel1();
		PlayerContainer npc = Npc();
		// Touches the origin every half second, at most 40 times or 20 simulated seconds, until
		// the computer player's health reaches zero.
		for (int i = 0; i < 40 && npc.health > 0; i++) {
			Commands.Touch(Vector3.zero);
			Commands.Wait(0.5f);
		}
		World.ToState(GameManagerStateType.ShowResultsState, 1);

		LevelScoreData score = World.Game.lastLevelScoreData;
		LevelData level = World.Game.gameData.levelDatas[0];
		Assert.Equal(0, score.level);
		// Offense stays between half and all of its third; the clamp test pins 0.5/3 as its floor.
		Assert.InRange(score.offenseScore, 0.5f / 3, 1f / 3);
		// Defense is remaining health over 9, so 9 health gives a full 1/3 and 4.5 gives 1/6.
		Assert.Equal(World.Game.localPlayerContainer.health / 9f, score.defenseScore, 4);
		Assert.Equal(1f / 3, score.timeScore, 4);
		// The stored score is three times the sum, floored after adding 0.001 against rounding:
		// offense 0.25 with full defense and time gives 3 × 0.9167 = 2.75, stored as 2.
		Assert.Equal(Mathf.FloorToInt(3 * (score.offenseScore + score.defenseScore + score.timeScore) + 0.001f), level.lastScore);
		Assert.Equal(level.lastScore, level.hiscore);
		World.Until(() => Application.loadedLevelName == "level_results");
	}

	[Fact]
	public void LevelScoresAreClampedAndTheHiscoreIsKept()
	{
		GameData saved = World.Returning();
		saved.levelDatas[0].hiscore = 2;
		ToLevel1(saved);
		PlayerContainer player = (PlayerContainer)World.Game.localPlayerContainer;
		player.health = 1000;
		Commands.Wait(1000);
		for (int i = 0; i < 100; i++) {
			ProjectileManager.RegisterSent(player.gameObject);
		}
		player.health = 0.1f;
		Npc().health = 0;
		World.ToState(GameManagerStateType.ShowResultsState, 1);

		LevelScoreData score = World.Game.lastLevelScoreData;
		// Each meter is bounded: offense sits at 0.5/3 after 100 throws, and defense at 0.1/3
		// though health 0.1 over 9 would give 0.011.
		Assert.Equal(0.5f / 3, score.offenseScore, 4);
		Assert.Equal(0.1f / 3, score.defenseScore, 4);
		Assert.Equal(0.1f / 3, score.timeScore, 4);
		// 3 × (0.5 + 0.1 + 0.1) / 3 = 0.7 floors to 0, and the preset hiscore of 2 stays because 0
		// is lower.
		Assert.Equal(0, World.Game.gameData.levelDatas[0].lastScore);
		Assert.Equal(2, World.Game.gameData.levelDatas[0].hiscore);
	}

	[Fact]
	public void LevelIsLostWhenAnNpcTakesThePlayersLastHealth()
	{
		ToLevel1();
		World.Game.localPlayerContainer.health = 1;
		World.ToState(GameManagerStateType.GameOverState, 60);
		// Health ends at exactly 0, not below, once the computer player takes the last point.
		Assert.Equal(0, World.Game.localPlayerContainer.health);
		World.Until(() => Application.loadedLevelName == "level_fail");
	}

	[Fact]
	public void CancelLevelLeavesForTheMenuAndStartGameRaisesStartLevel()
	{
		ToLevel1();
		World.Game.StartGame();
		Assert.True(World.InState(GameManagerStateType.LoadLevelState));
		World.ToState(GameManagerStateType.PlayLevelState);
		World.Game.HandleEvent(null, new GenericEventArgs(GameManagerStateEventType.CancelLevel.ToString()));
		Assert.True(World.InState(GameManagerStateType.CancelLevelState));
		World.ToState(GameManagerStateType.MainMenuState, 5);
		World.Until(() => Playing("Theme_002"));
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);

		World.Game.HandleEvent(null, new GenericEventArgs(GameManagerStateEventType.StartTutorial.ToString()));
		World.Until(() => Application.loadedLevelName == "tutorial");
		World.Game.HandleEvent(null, new GenericEventArgs(GameManagerStateEventType.CancelLevel.ToString()));
		World.ToState(GameManagerStateType.MainMenuState, 5);
		World.Until(() => Playing("Theme_002"));
		World.Game.StartGame();
		Assert.True(World.InState(GameManagerStateType.LoadLevelState));
	}

	[Fact]
	public void ResultsShowMetersStarsAndUnlockThenTheMenuOpensOnTheNextLevel()
	{
		MenuResult result = ToResults(World.Returning());
		Assert.Equal("Level 1 Complete!", result.levelText.text);
		MenuIconController icons = result.menuIconController;
		RawImage[] shown = { icons.offenseIcon, icons.defenseIcon, icons.timeIcon };
		string[] meters = { "Offense", "Defense", "Time" };
		// Meters fill one at a time: as meter i shows, the total is (i + 1)/3 with i stars so far,
		// so 1/3, 2/3 and 1 carry 0, 1 and 2 stars, and the third star comes after the last.
		for (int i = 0; i < 3; i++) {
			World.Until(() => result.scoreText.text == meters[i]);
			Assert.True(shown[i].gameObject.activeSelf);
			Assert.Equal((i + 1) / 3f, result.meterUI.percentage, 4);
			Assert.Equal(i, result.starScore);
		}
		World.Until(() => result.scoreText.text == "");
		Assert.Equal("Level 2 Unlocked!", result.levelText.text);
		Assert.Equal(3, result.starScore);

		Commands.Swipe("down");
		World.ToState(GameManagerStateType.MainMenuState, 3);
		World.Until(() => MenuController.Instance != null && MenuController.Instance.currentIndex > 0);
		Assert.Equal(2, MenuController.Instance.currentIndex);
		GameData saved = Saved();
		Assert.True(saved.levelDatas[1].isUnlocked);
		Assert.Equal(3, saved.levelDatas[0].hiscore);
	}

	[Fact]
	public void ResultsGiveOneStarPerMeterAtMostAndTheLastLevelSaysYouWin()
	{
		MenuResult result = ToResults(World.Returning(), new LevelScoreData { level = 2, offenseScore = 0.9f });
		Assert.Equal("Level 3 Complete!", result.levelText.text);
		World.Until(() => result.scoreText.text == "Defense");
		// The total reads 0.91 once Defense shows and 0.92 at the end, 0.01 more per zero meter,
		// with 1 then 2 stars.
		Assert.Equal(0.91f, result.meterUI.percentage, 4);
		Assert.Equal(1, result.starScore);
		World.Until(() => result.scoreText.text == "Time");
		World.Until(() => result.scoreText.text == "");
		Assert.Equal(0.92f, result.meterUI.percentage, 4);
		Assert.Equal(2, result.starScore);
		Assert.Equal("You Win!", result.levelText.text);
		World.ToState(GameManagerStateType.MainMenuState, 10);
	}

	[Fact]
	public void ResultsSayGoodJobWhenTheNextLevelIsOpenAndEndAfterFiveSeconds()
	{
		GameData saved = World.Returning();
		// With level 2 already open nothing is unlocked, and the text becomes Good Job!
		saved.levelDatas[1].isUnlocked = true;
		MenuResult result = ToResults(saved);
		World.Until(() => result.scoreText.text == "Time");
		World.Until(() => result.scoreText.text == "");
		Assert.Equal("Good Job!", result.levelText.text);
		float shown = Time.time;
		World.ToState(GameManagerStateType.MainMenuState, 10);
		// Without input, the screen ends 5 to 8 simulated seconds after its last meter.
		Assert.InRange(Time.time - shown, 5f, 8f);
		World.Until(() => MenuController.Instance != null && MenuController.Instance.currentIndex > 0);
		Assert.Equal(2, MenuController.Instance.currentIndex);
	}

	[Fact]
	public void GameOverEndsOnASwipeDownAtItsCardThenTheMenu()
	{
		MenuGameOverController gameOver = ToGameOver();
		float shown = Time.time;
		Commands.Wait(1.5f);
		// Facing straight ahead highlights the game-over card; the next test looks away with
		// Look(60, 0) and leaves it unlit.
		Commands.Look(0, 0);
		Commands.Frame();
		Assert.True(gameOver.menuItemController.isHighlighted);
		Commands.Swipe("down");
		World.ToState(GameManagerStateType.MainMenuState, 3);
		Assert.True(Time.time - shown < 5);
	}

	[Fact]
	public void GameOverIgnoresASwipeWhileLookingAwayAndEndsAfterFiveSeconds()
	{
		MenuGameOverController gameOver = ToGameOver();
		float shown = Time.time;
		Commands.Wait(1.5f);
		Commands.Look(60, 0);
		Commands.Frame();
		Assert.False(gameOver.menuItemController.isHighlighted);
		Commands.Swipe("down");
		Commands.Wait(1);
		Assert.True(World.InState(GameManagerStateType.GameOverState));
		World.ToState(GameManagerStateType.MainMenuState, 10);
		Assert.InRange(Time.time - shown, 5f, 8f);
	}

	// Fails: the screen completes before the GameManager listens (src/MenuGameOverController.cs), then ignores its timeout.
	[Fact]
	public void GameOverStillEndsAfterASwipeDuringItsFadeIn()
	{
		ToGameOver();
		Commands.Look(0, 0);
		// The swipe comes at once, with no 1.5-second wait as in the tests above.
		Commands.Swipe("down");
		World.ToState(GameManagerStateType.MainMenuState, 10);
	}
}
