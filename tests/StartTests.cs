/*
 * Holds Play, the shared steps that drive the game to the tutorial, the menu or a level and wait
 * for its music. Also holds StartTests, which covers start-up, saved data, the tutorial, the main
 * menu, the level title and the console start through Program.Main. Play's static constructor
 * subscribes to Host.SoundStarted, so every started clip name lands in Heard. Each step clears
 * Heard before changing state, so Hear waits for a fresh start of the theme. Run swaps the
 * console's input and output to feed Program.Main a command script and capture what it prints.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Ways into the game that the tests share, and the sounds started since the last Heard.Clear().
/// </summary>
public static class Play
{
	public static readonly List<string> Heard = new List<string>();

	static Play()
	{
		// A static constructor runs once, before Play is first used. The subscription is never
		// removed, so Heard keeps collecting across all later tests.
		Host.SoundStarted += source => Heard.Add(source.clip.name);
	}

	public static void Hear(string clip, float seconds = 30f)
	{
		// Waits through World.Until, passing seconds (30 by default), until the clip name appears
		// in Heard. A clip that started before the last Clear does not count.
		World.Until(() => Heard.Contains(clip), seconds);
	}

	/// <summary>Runs until the tutorial watches the hits (its music starts).</summary>
	public static void ToTutorial()
	{
		Heard.Clear();
		World.ToState(GameManagerStateType.TutorialState);
		Hear("Theme_002");
	}

	/// <summary>Runs until the menu listens for a selection (its music starts).</summary>
	public static void ToMenu()
	{
		Heard.Clear();
		World.ToState(GameManagerStateType.MainMenuState);
		Hear("Theme_002");
	}

	/// <summary>From the menu, picks the middle card and runs until the local player wakes in the level (its music starts).</summary>
	public static void Pick()
	{
		Heard.Clear();
		// Facing straight ahead aims the swipe at the middle card. A look turned aside selects
		// nothing.
		Commands.Look(0, 0);
		Commands.Swipe("down");
		World.ToState(GameManagerStateType.PlayLevelState);
		Hear("Theme_001");
	}

	public static void ToScene(string name)
	{
		World.Until(() => Application.loadedLevelName == name);
	}

	public static MenuItemController Card(int slot)
	{
		// Finds the menu's direct child named "Card" plus the slot number. First throws if no
		// child has that name.
		return MenuController.Instance.transform.Cast<Transform>().First(t => t.name == "Card" + slot).GetComponent<MenuItemController>();
	}

	public static bool HintShowing()
	{
		// GetField finds the non-public instance field by name. If the field were renamed it would
		// return null, and the cast on the next line would fail.
		FieldInfo showing = typeof(MenuHintController).GetField("isShowing", BindingFlags.Instance | BindingFlags.NonPublic);
		return (bool)showing.GetValue(MenuController.Instance.menuHint);
	}

	public static PlayerContainer Player(string name)
	{
		// First throws when no player has that game name.
		return Object.FindObjectsOfType<PlayerContainer>().First(player => player.gameName == name);
	}
}

public class StartTests
{
	[Fact]
	public void StartUp_NewUserGetsTutorial_ReturningUserGetsMenu()
	{
		World.Start();
		World.ToState(GameManagerStateType.InitState);
		// For the first 2.5 s of the init state there is no fade. By 3.5 s the fade is running,
		// and gameData is still null.
		float entered = Time.time;
		Commands.Wait(2.5f);
		Assert.False(World.Game.cameraFadeController.isFading);
		Commands.Wait(1f);
		Assert.True(World.Game.cameraFadeController.isFading);
		Assert.Null(World.Game.gameData);
		// The game leaves init for the tutorial 5 to 5.2 s after entering it, and gameData is then
		// marked as a new user.
		World.Until(() => !World.InState(GameManagerStateType.InitState));
		Assert.True(World.InState(GameManagerStateType.TutorialState));
		Assert.InRange(Time.time - entered, 5f, 5.2f);
		Assert.True(World.Game.gameData.isNewUser);
		Play.ToScene("tutorial");

		// A returning user reaches the main menu instead, with isNewUser false.
		World.Start(World.Returning());
		World.ToState(GameManagerStateType.MainMenuState);
		Assert.False(World.Game.gameData.isNewUser);
		Play.ToScene(Scenes.MainMenu);
	}

	[Fact]
	public void Start_PicksTheController_HoldsButtons_TakesAxisNames_PrintsPlaceAndHint()
	{
		World.Start(World.Returning());
		// Passing the world's own persistentDataPath as --saves makes the console runs read the
		// same save location as World.
		string saves = Application.persistentDataPath;
		try {
			// In the keyboard run, the script's place line reads x 0, z -2, facing 0, and Snowy1
			// is hit down to 2. With Fire2 held, the output has a block sound and no line for You
			// at health 2.
			string keyboard = Run("wait 7\npress Fire1\nwait 12\naxis Vertical 1\nwait 1\naxis Vertical 0\npress Fire1\nwait 2\npress Fire2 12\nwait 2\n",
				"--controller", "Keyboard", "--saves", saves);
			Assert.Contains("place: x 0, z -2, facing 0", keyboard);
			Assert.Contains("health: Snowy1 2", keyboard);
			Assert.Contains("sound: Block_001", keyboard);
			Assert.DoesNotContain("health: You 2", keyboard);

			// In the mouse run, the menu hint shows and then hides after the swipe, and 0.1 s of
			// Mouse X turns the facing to 30. Jump throws. An NPC controller makes Main return 2.
			string mouse = Run("wait 11\nswipe right\naxis Mouse X 1\nwait 0.1\npress Jump\n", "--saves", saves, "--controller", "Mouse");
			Assert.Contains("menu hint: shown", mouse);
			Assert.Contains("menu hint: hidden", mouse);
			Assert.Contains("place: x 0, z 0, facing 30", mouse);
			Assert.Contains("sound: Throw_001", mouse);
			Assert.Equal(2, Program.Main(new[] { "--controller", "NPC" }));
		}
		finally {
			// Scenes.LocalController is static, so it is set back to Oculus for the tests that
			// follow, whatever Main left there.
			Scenes.LocalController = PlayerControllerType.Oculus;
		}
	}

	[Fact]
	public void StartUp_SavedDataOfAnotherVersionOrUnreadable_GivesDefaults()
	{
		GameData old = World.Returning();
		// Saved data with version "0.9" is replaced by the very defaultGameData instance, and a
		// new-user start follows. An unreadable file gives the same result.
		old.version = "0.9";
		World.Start(old);
		World.ToState(GameManagerStateType.TutorialState);
		Assert.Same(World.Game.defaultGameData, World.Game.gameData);

		World.Start();
		File.WriteAllText(World.SavePath, "not a save");
		World.ToState(GameManagerStateType.TutorialState);
		Assert.Same(World.Game.defaultGameData, World.Game.gameData);
	}

	[Fact]
	public void Tutorial_TwoSignpostHits_SaveAndLoadLevel1()
	{
		World.Start();
		Play.ToTutorial();
		// One signpost hit is not enough: 2.5 s later the game is still in the tutorial. The
		// second hit leads to LoadLevelState within 5 s, with a save written and isNewUser
		// cleared.
		Commands.Touch(Vector3.zero);
		Commands.Wait(2.5f);
		Assert.True(World.InState(GameManagerStateType.TutorialState));
		Commands.Touch(Vector3.zero);
		World.ToState(GameManagerStateType.LoadLevelState, 5f);
		Assert.False(World.Game.gameData.isNewUser);
		Assert.True(File.Exists(World.SavePath));
		Play.ToScene("level_title");
		// The title text starts empty and is filled in after the scene loads, so the test waits
		// for it before comparing.
		World.Until(() => Object.FindObjectOfType<Text>().text != "");
		Assert.Equal("Level 1\nFirst Snow", Object.FindObjectOfType<Text>().text);
		Play.ToScene("level_01");
	}

	[Fact]
	public void Tutorial_HitsOnNpcs_AndTheWaysToEnd()
	{
		World.Start();
		Play.ToTutorial();
		GameObject you = World.Game.localPlayerContainer.gameObject;
		PlayerContainer lefty = Play.Player("Lefty");
		PlayerContainer righty = Play.Player("Righty");

		// After one hit from the local player, Lefty's health reads 2 even from 5, and only the
		// local player becomes its enemy. Righty's enemies do not gain Lefty.
		lefty.health = 5;
		ProjectileManager.RegisterHit(you, lefty.gameObject);
		Assert.Equal(new AbstractPlayerContainer[] { World.Game.localPlayerContainer }, lefty.enemies);
		Assert.Equal(2, lefty.health);
		Assert.DoesNotContain(lefty, righty.enemies);

		World.Until(() => lefty.playerAnimator.currentState.Name == "Default");
		// A hit while Lefty is ducking leaves the tutorial running. The next hit while standing
		// ends it and loads the level.
		lefty.playerAnimator.Duck();
		ProjectileManager.RegisterHit(you, lefty.gameObject);
		Assert.True(World.Game.gameData.isNewUser);
		World.Until(() => lefty.playerAnimator.currentState.Name == "Default");
		ProjectileManager.RegisterHit(you, lefty.gameObject);
		Assert.False(World.Game.gameData.isNewUser);
		World.ToState(GameManagerStateType.LoadLevelState, 5f);

		World.Start();
		Play.ToTutorial();
		PlayerContainer npc = Play.Player("Righty");
		// The tutorial also ends when an NPC hits the local player. The wait lets Righty's deck be
		// set first.
		World.Until(() => ((NPCPlayerController)npc.playerController).actionDeck != null);
		ProjectileManager.RegisterHit(npc.gameObject, World.Game.localPlayerContainer.gameObject);
		World.ToState(GameManagerStateType.LoadLevelState, 5f);
	}

	[Fact]
	public void MainMenu_ShowsCards_MovesAndSelectsALevel()
	{
		GameData saved = World.Returning();
		saved.levelDatas[0].hiscore = 2;
		World.Start(saved);
		World.ToState(GameManagerStateType.MainMenuState);
		// The volume is dropped to -80 before the menu scene loads. When the theme starts, it is
		// between -80 and -70, and it is back at the default by the time the hint shows.
		AudioManager.SetVolume(-80f);
		Play.ToScene(Scenes.MainMenu);
		float loaded = Time.time;
		Play.ToMenu();
		Assert.InRange(AudioManager.GetVolume(), -80f, -70f);
		MenuController menu = MenuController.Instance;
		Assert.Equal(1, menu.currentIndex);
		// Slot 0 is hidden and slot 1 is How To Play. Slot 2 holds Level 1, unlocked, with its
		// first two stars turned 180° for a hiscore of 2, and it uses the first screenshot. Slot 3
		// holds Level 2, locked, with no stars and the default screenshot. Slot 4 shows the
		// full-version-only text.
		Assert.False(Play.Card(0).gameObject.activeSelf);
		Assert.Equal("How To Play", Play.Card(1).levelText.text);
		Assert.Equal("Level 1", Play.Card(2).levelText.text);
		Assert.False(Play.Card(2).padlock.gameObject.activeSelf);
		Assert.Equal(new[] { 180f, 180f, 0f }, Play.Card(2).stars.Select(star => (float)System.Math.Round(star.transform.eulerAngles.y)));
		Assert.Same(menu.screenshots[0].texture, Play.Card(2).screenshot.texture);
		Assert.Equal("Level 2", Play.Card(3).levelText.text);
		Assert.True(Play.Card(3).padlock.gameObject.activeSelf);
		Assert.False(Play.Card(3).stars[0].activeSelf);
		Assert.Same(menu.defaultScreenshotTexture, Play.Card(3).screenshot.texture);
		Assert.True(Play.Card(4).fullVersionOnlyText.gameObject.activeSelf);

		Assert.False(Play.HintShowing());
		// The hint appears 5 to 5.1 s after the menu scene loaded.
		World.Until(Play.HintShowing);
		Assert.InRange(Time.time - loaded, 5f, 5.1f);
		Assert.Equal(AudioManager.DEFAULT_VOLUME, AudioManager.GetVolume());

		Play.Heard.Clear();
		// A swipe right moves to index 2, plays Beep_002 and hides the hint. A second swipe right
		// at once leaves the index at 2. After 1.2 s, slot 2 shows Level 2, and a swipe left
		// brings Level 1 back.
		Commands.Swipe("right");
		Assert.Equal(2, menu.currentIndex);
		Assert.Contains("Beep_002", Play.Heard);
		Commands.Swipe("right");
		Assert.Equal(2, menu.currentIndex);
		Assert.False(Play.HintShowing());
		Commands.Wait(1.2f);
		Assert.Equal("Level 2", Play.Card(2).levelText.text);
		Commands.Swipe("left");
		Commands.Wait(1.2f);
		Assert.Equal("Level 1", Play.Card(2).levelText.text);

		Commands.Look(0, 0);
		Commands.Swipe("down");
		Assert.True(World.InState(GameManagerStateType.LoadLevelState));
	}

	// Fails while MenuHintController.Hide returns before resetting the wait when the hint is hidden.
	[Fact]
	public void MainMenu_HintWaitsFiveSecondsFromTheLastMove()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		// The hint would show 5 s after the menu starts. The swipe comes at 3.5 s, and 4.5 s after
		// it the hint is still expected to be hidden.
		Commands.Wait(3.5f);
		Commands.Swipe("right");
		Commands.Wait(4.5f);
		Assert.False(Play.HintShowing());
	}

	[Fact]
	public void MainMenu_StopsAtEitherEnd_AndTheAxisMoves()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		MenuController menu = MenuController.Instance;
		// A single frame of Horizontal at 1 moves the index by one. At the last index a swipe
		// right leaves it at 3 and plays no sound.
		Host.SetAxis("Horizontal", 1f);
		Commands.Frame();
		Host.SetAxis("Horizontal", 0f);
		Assert.Equal(2, menu.currentIndex);
		Commands.Wait(1.2f);
		Commands.Swipe("right");
		Commands.Wait(1.2f);
		Play.Heard.Clear();
		Commands.Swipe("right");
		Assert.Equal(3, menu.currentIndex);
		Assert.Empty(Play.Heard);

		// Holding Horizontal at -1 for 5 s walks the index down to 0. A swipe left there leaves it
		// at 0 without Beep_002.
		Host.SetAxis("Horizontal", -1f);
		Commands.Wait(5f);
		Host.SetAxis("Horizontal", 0f);
		Assert.Equal(0, menu.currentIndex);
		Commands.Wait(1.2f);
		Play.Heard.Clear();
		Commands.Swipe("left");
		Assert.Equal(0, menu.currentIndex);
		Assert.DoesNotContain("Beep_002", Play.Heard);
	}

	[Fact]
	public void MainMenu_RefusesLockedAndTrialLevels_LookingAwaySelectsNothing_HowToPlayStartsTutorial()
	{
		GameData saved = World.Returning();
		// The third level is unlocked here. A swipe down while looking 60° aside selects nothing.
		saved.levelDatas[2].isUnlocked = true;
		World.Start(saved);
		Play.ToMenu();
		Commands.Look(60, 0);
		Commands.Swipe("down");
		Assert.True(World.InState(GameManagerStateType.MainMenuState));

		Commands.Look(0, 0);
		foreach (int index in new[] { 2, 3 }) {
			Commands.Swipe("right");
			Commands.Wait(1.2f);
			Assert.Equal(index, MenuController.Instance.currentIndex);
			Commands.Swipe("down");
			Assert.True(World.InState(GameManagerStateType.MainMenuState));
		}

		// Three swipes left bring How To Play onto slot 2. Fire1 then selects it and starts the
		// tutorial, with currentLevelIndex at -1.
		for (int i = 0; i < 3; i++) {
			Commands.Swipe("left");
			Commands.Wait(1.2f);
		}
		Assert.Equal("How To Play", Play.Card(2).levelText.text);
		Commands.Press("Fire1");
		Assert.True(World.InState(GameManagerStateType.TutorialState));
		Assert.Equal(-1, World.Game.currentLevelIndex);
	}

	[Fact]
	public void LevelTitle_ShowsLevelAndTitle_ThenLoadsLevelWithHealthRestored()
	{
		GameData saved = World.Returning();
		saved.levelDatas[1].isUnlocked = true;
		World.Start(saved);
		Play.ToMenu();
		Commands.Look(0, 0);
		Commands.Swipe("right");
		Commands.Wait(1.2f);
		Commands.Swipe("down");
		Play.ToScene("level_title");
		World.Until(() => Object.FindObjectOfType<Text>().text != "");
		Assert.Equal("Level 2\nCrossfire", Object.FindObjectOfType<Text>().text);
		AbstractPlayerContainer you = World.Game.localPlayerContainer;
		// Health lowered during the title screen is back to 3 once level_02 loads, and
		// currentLevelIndex counts from zero, so Level 2 is 1.
		you.health = 1;
		Play.ToScene("level_02");
		Assert.Equal(3, you.health);
		Assert.Equal(1, World.Game.currentLevelIndex);
	}

	/// <summary>
	/// Runs the start with the given input and options; what it printed.
	/// </summary>
	static string Run(string input, params string[] args)
	{
		// The real console reader and writer are kept so that finally can restore them even if
		// Main or the assert throws. The captured text stays in output after the swap back.
		TextReader consoleIn = System.Console.In;
		TextWriter consoleOut = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetIn(new StringReader(input));
		System.Console.SetOut(output);
		try {
			Assert.Equal(0, Program.Main(args));
		}
		finally {
			System.Console.SetIn(consoleIn);
			System.Console.SetOut(consoleOut);
		}
		return output.ToString();
	}
}
