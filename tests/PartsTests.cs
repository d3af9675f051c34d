/*
 * Tests the game's parts one at a time inside a running game: saved progress, the audio manager,
 * scene components, small UI widgets, the action player and its library actions, and the state
 * machines. Every test but the scene-component one begins with Menu. The tests then build
 * throwaway GameObjects with Make and move time forward through Commands and World.Until. Run
 * gives a new ActionPlayer its actions in order, registers it with GenericUpdateManager and starts
 * it. The tests share global state: the save file at World.SavePath, AudioManager's volume and
 * static event handlers. For that reason, a handler added to a static event is removed in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Saved progress, audio, the scene components, and the actions and states.
public class PartsTests
{
	// A returning user's game, settled on the main menu with its music playing.
	static void Menu()
	{
		// Returning-user data sends the start to the main menu rather than the tutorial.
		// Play.ToMenu then waits until the menu theme is heard, so the menu is ready for input
		// when a test begins.
		World.Start(World.Returning());
		Play.ToMenu();
	}

	/// <summary>
	/// Actions run in the order given. The player is registered with GenericUpdateManager before
	/// Start. Actions with no wait, such as the playroom ones below, have already finished when Run
	/// returns. The returned player lets a test call Start again or Stop.
	/// </summary>
	static ActionPlayer Run(params IAction[] actions)
	{
		ActionPlayer player = new ActionPlayer();
		foreach (IAction action in actions) {
			player.AddAction(action);
		}
		GenericUpdateManager.Add(player);
		player.Start();
		return player;
	}

	/// <summary>
	/// Each call creates a new GameObject that holds only a Transform and the one component T, so
	/// the test wires that component's fields by hand.
	/// </summary>
	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void SavedProgressIsReadBackAtTheNextStart()
	{
		Menu();
		// Unlocks the second level and gives the first a hiscore of 2, then writes both with the
		// save action started directly, outside any action player.
		World.Game.gameData.levelDatas[1].isUnlocked = true;
		World.Game.gameData.levelDatas[0].hiscore = 2;
		SaveLevelDataAction.Create(World.Game).Start();

		// Restarts the world with LevelTests.Saved() as its data. The asserts then check that the
		// values written above survive the restart.
		World.Start(LevelTests.Saved());
		World.ToState(GameManagerStateType.MainMenuState);
		Assert.True(World.Game.gameData.levelDatas[1].isUnlocked);
		Assert.Equal(2, World.Game.gameData.levelDatas[0].hiscore);
		// Level 2's padlock being hidden shows that the unlock reached the menu cards, not only
		// gameData.
		World.Until(() => MenuController.Instance.currentIndex == 1);
		MenuItemController level2 = MenuController.Instance.GetComponentsInChildren<MenuItemController>().First(c => c.level == 2);
		Assert.False(level2.padlock.gameObject.activeSelf);
	}

	[Fact]
	public void SaveWithoutGameDataWritesNothing()
	{
		Menu();
		// The file is deleted first so that a save written during Menu's start cannot satisfy the
		// File.Exists check.
		File.Delete(World.SavePath);
		World.Game.gameData = null;
		SaveLevelDataAction save = SaveLevelDataAction.Create(World.Game);
		save.Start();
		// With gameData null, the action reports complete at once, right after Start.
		Assert.True(save.isComplete);
		Assert.False(File.Exists(World.SavePath));
	}

	[Fact]
	public void MenuMusicPlaysFromThePoolAndFadesOutOnASelection()
	{
		Menu();
		// The menu theme is found by clip name among the playing sources. Its parent shows it came
		// from the audio-source pool, and its position matches the menu controller's.
		AudioSource music = Object.FindObjectsOfType<AudioSource>().First(s => s.isPlaying && s.clip.name == "Theme_002");
		Assert.Same(ObjectPoolManager.Instance.AudioSourcePool.transform, music.transform.parent);
		Assert.True(MenuController.Instance.transform.position == music.transform.position);
		// Volume 0 is the full level here; -80 is the floor, as the clamping test shows.
		Assert.Equal(0, AudioManager.GetVolume());

		// A swipe down selects a card and starts a fade-out. At 0.25 s the volume is somewhere
		// between -79 and -1. By 0.55 s it has reached -80 and the music's GameObject is inactive.
		Commands.Swipe("down");
		Commands.Wait(0.25f);
		Assert.InRange(AudioManager.GetVolume(), -79f, -1f);
		Commands.Wait(0.3f);
		Assert.Equal(-80, AudioManager.GetVolume());
		Assert.False(music.gameObject.activeSelf);
		// Entering the level brings the volume back to 0 once Theme_001 plays.
		World.ToState(GameManagerStateType.PlayLevelState);
		World.Until(() => LevelTests.Playing("Theme_001"));
		Assert.Equal(0, AudioManager.GetVolume());
	}

	[Fact]
	public void AudioPicksNamedClipsClampsTheVolumeAndReturnsFinishedSources()
	{
		Menu();
		AudioSource loop = AudioManager.PlayClipAtPosition("Theme_001", Vector3.zero);
		// SetVolume clamps its input: 30 reads back as 20, and -100 reads back as -80.
		AudioManager.SetVolume(30);
		Assert.Equal(20, AudioManager.GetVolume());
		Assert.True(loop.isPlaying);
		AudioManager.SetVolume(-100);
		Assert.Equal(-80, AudioManager.GetVolume());
		// At the -80 floor, the looping source has been deactivated and the menu theme is no
		// longer playing.
		Assert.False(loop.gameObject.activeSelf || LevelTests.Playing("Theme_002"));
		// FadeIn runs the reverse path from -80 up to 0 over the same window of about half a
		// second that the fade-out takes.
		AudioManager.FadeIn();
		Commands.Wait(0.25f);
		Assert.InRange(AudioManager.GetVolume(), -79f, -1f);
		Commands.Wait(0.3f);
		Assert.Equal(0, AudioManager.GetVolume());

		Transform parent = new GameObject("Parent").transform;
		parent.position = new Vector3(1, 2, 3);
		// PlayClipAsChild parents the source to the given transform and places it at that
		// transform's position, (1, 2, 3) here.
		AudioSource child = AudioManager.PlayClipAsChild("Beep_001", parent);
		Assert.Same(parent, child.transform.parent);
		Assert.True(parent.position == child.transform.position);
		List<string> names = new List<string> { "Beep_001", "Beep_002" };
		// The list overload plays one clip chosen from the names and places it at the given
		// position.
		AudioSource picked = AudioManager.PlayClipAtPosition(names, Vector3.right);
		Assert.Contains(picked.clip.name, names);
		Assert.True(Vector3.right == picked.transform.position);
		Assert.True(child.isPlaying && picked.isPlaying);
		// An unknown clip name and an empty list each give null rather than a source.
		Assert.Null(AudioManager.PlayClipAtPosition("Missing_001", Vector3.zero));
		Assert.Null(AudioManager.PlayClipAtPosition(new List<string>(), Vector3.zero));
		// After 1.05 s both one-shot beeps have finished and their GameObjects are inactive.
		Commands.Wait(1.05f);
		Assert.False(child.gameObject.activeSelf || picked.gameObject.activeSelf);
	}

	[Fact]
	public void SceneComponentsWorkInTheRunningGame()
	{
		// With no saved data, the first scene loads, then Main loads between 0.5 and 0.6 s of game
		// time, and the new user is taken on to the tutorial scene.
		World.Start();
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		World.Until(() => Application.loadedLevelName == Scenes.Main);
		Assert.InRange(Time.time, 0.5f, 0.6f);
		GameManager game = World.Game;
		CameraFadeController fade = game.cameraFadeController;
		World.Until(() => Application.loadedLevelName == "tutorial");
		Assert.True(game != null && fade != null);
		// The camera fade lasts about one second, between 0.95 and 1.05 s from start to end.
		World.Until(() => fade.isFading);
		float start = Time.time;
		World.Until(() => !fade.isFading);
		Assert.InRange(Time.time - start, 0.95f, 1.05f);

		GameObject sign = GameObject.FindWithTag("SignpostCollider");
		GameObject text = sign.GetComponentInChildren<Text>().gameObject;
		Commands.Wait(0.5f);
		// A tap throws toward the centre of view and hits the signpost. Within 2 s its text hides
		// and its collider is disabled. About 2 s later (1.95 to 2.05) both come back.
		Commands.Touch(Vector3.zero);
		World.Until(() => !text.activeSelf, 2);
		Assert.False(sign.GetComponent<Collider>().enabled);
		float hidden = Time.time;
		World.Until(() => text.activeSelf, 3);
		Assert.InRange(Time.time - hidden, 1.95f, 2.05f);
		Assert.True(sign.GetComponent<Collider>().enabled);

		PlayerContainer npc = LevelTests.Npc();
		// The blinkCurve animator float shifts the face mesh's first UV along x by its value: 0.5
		// moves it by 0.5, and 0 puts it back. Each change needs a frame to apply.
		Mesh face = npc.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
		Vector2 open = face.uv[0];
		npc.GetComponent<Animator>().SetFloat("blinkCurve", 0.5f);
		Commands.Frame();
		Assert.True(open + new Vector2(0.5f, 0) == face.uv[0]);
		npc.GetComponent<Animator>().SetFloat("blinkCurve", 0);
		Commands.Frame();
		Assert.True(open == face.uv[0]);
	}

	[Fact]
	public void EffectsFollowTheirTargetAndGoWhenDoneOrHit()
	{
		Menu();
		// The follower sits at target position plus offset: (1, 2, 3) + (0, 1, 0) gives (1, 3, 3)
		// after a frame. When the target moves to zero, the follower moves to (0, 1, 0).
		PointConstraint follower = Make<PointConstraint>("Follower");
		follower.target = new GameObject("Target").transform;
		follower.target.position = new Vector3(1, 2, 3);
		follower.offset = Vector3.up;
		CFX_AutoDestructShuriken kept = Make<CFX_AutoDestructShuriken>("Kept");
		// With OnlyDeactivate set, the shuriken effect is deactivated when done. Without it,
		// "Gone" is destroyed. Both are still active at 0.4 s and done by 1.7 s.
		kept.OnlyDeactivate = true;
		CFX_AutoDestructShuriken gone = Make<CFX_AutoDestructShuriken>("Gone");
		ParticleSystemAutoDestroy burst = Make<ParticleSystemAutoDestroy>("Burst");
		// The burst's particle system lasts 0.5 s. It still exists at 0.4 s and has been destroyed
		// by 0.7 s.
		burst.gameObject.AddComponent<ParticleSystem>().duration = 0.5f;
		DestroyOnCollision wall = Make<DestroyOnCollision>("Wall");
		wall.gameObject.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(0, 50, 0);
		Rigidbody ball = Make<Rigidbody>("Ball");
		ball.gameObject.AddComponent<SphereCollider>();
		// The ball starts 3 units from the wall and moves at 10 units per second with no gravity,
		// so it reaches the wall at about 0.3 s, inside the first 0.4 s wait. The hit destroys the
		// wall but not the ball.
		ball.transform.position = new Vector3(0, 50, 3);
		ball.useGravity = false;
		ball.velocity = new Vector3(0, 0, -10);

		Commands.Frame();
		Assert.True(new Vector3(1, 3, 3) == follower.transform.position);
		follower.target.position = Vector3.zero;
		Commands.Wait(0.4f);
		Assert.True(Vector3.up == follower.transform.position);
		// Unity's overloaded == makes a destroyed object compare equal to null, which is how
		// destruction is checked throughout these tests.
		Assert.True(wall == null && ball != null);
		Assert.True(burst != null && kept.gameObject.activeSelf && gone != null);
		Commands.Wait(0.3f);
		Assert.True(burst == null);
		Commands.Wait(1);
		Assert.True(kept != null && !kept.gameObject.activeSelf);
		Assert.True(gone == null);
	}

	[Fact]
	public void WidgetsShowWhatTheyAreGiven()
	{
		Menu();
		MenuIconController icons = Make<MenuIconController>("Icons");
		// The images are in the order None, Offense, Defense, Time. SetIcon activates only the one
		// matching its argument and deactivates the rest.
		RawImage[] images = { icons.noneIcon = Make<RawImage>("None"), icons.offenseIcon = Make<RawImage>("Offense"),
			icons.defenseIcon = Make<RawImage>("Defense"), icons.timeIcon = Make<RawImage>("Time") };
		icons.SetIcon(LevelScoreType.Defense);
		Assert.Equal(new[] { false, false, true, false }, images.Select(i => i.gameObject.activeSelf));
		icons.SetIcon(LevelScoreType.None);
		Assert.Equal(new[] { true, false, false, false }, images.Select(i => i.gameObject.activeSelf));

		GameObject[] widgets = { new GameObject("Meter"), new GameObject("Credit"), new GameObject("Title") };
		// The widgets stay inactive while their fields are wired, so their start-up code runs only
		// at activation, when those fields are already set.
		foreach (GameObject widget in widgets) {
			widget.SetActive(false);
		}
		MeterUI meter = widgets[0].AddComponent<MeterUI>();
		meter.fillTransform = Make<RectTransform>("Fill");
		// A chained assignment: versionText is set, and version keeps the same Text to check
		// afterwards.
		Text version = widgets[1].AddComponent<CreditVersion>().versionText = widgets[1].AddComponent<Text>();
		Text title = Make<Text>("Label");
		title.text = "old";
		title.transform.parent = widgets[2].transform;
		TitleController titleController = widgets[2].AddComponent<TitleController>();
		foreach (GameObject widget in widgets) {
			widget.SetActive(true);
		}
		// On activation, CreditVersion writes "v 1.0" and TitleController clears its child label.
		Assert.Equal("v 1.0", version.text);
		Assert.Equal("", title.text);
		titleController.SetText("Level 2\nCrossfire");
		Assert.Equal("Level 2\nCrossfire", title.text);

		// The fill's x scale animates toward the percentage over about a second: between 0.1 and
		// 0.4 at 0.5 s, and 0.5 at 1.05 s, with animPercent then at 1. With isAnimating false, a
		// new percentage applies at once.
		meter.percentage = 0.5f;
		Commands.Wait(0.5f);
		Assert.InRange(meter.fillTransform.localScale.x, 0.1f, 0.4f);
		Commands.Wait(0.55f);
		Assert.Equal(0.5f, meter.fillTransform.localScale.x, 4);
		Assert.Equal(1, meter.animPercent);
		meter.isAnimating = false;
		meter.percentage = 0.8f;
		Assert.Equal(0.8f, meter.fillTransform.localScale.x, 4);

		PauseMenu pause = Make<PauseMenu>("Pause");
		pause.continueCollider = Make<BoxCollider>("Continue");
		pause.restartCollider = Make<BoxCollider>("Restart");
		pause.mainMenuCollider = Make<BoxCollider>("MainMenu");
		Text[] labels = { pause.continueText = Make<Text>("C"), pause.restartText = Make<Text>("R"), pause.mainMenuText = Make<Text>("M") };
		pause.highlightTextColor = Color.red;
		// CheckHit maps the hit collider to its button and colours that button's label with
		// highlightTextColor. After the main-menu hit, only M is red, so the earlier highlight on
		// R was cleared.
		Assert.Equal(PauseMenu.PauseMenuButton.restartButton, pause.CheckHit(new RaycastHit { collider = pause.restartCollider }));
		Assert.Equal(PauseMenu.PauseMenuButton.mainMenuButton, pause.CheckHit(new RaycastHit { collider = pause.mainMenuCollider }));
		Assert.Equal(new[] { false, false, true }, labels.Select(l => l.color == Color.red));
		// A collider that belongs to none of the buttons gives none and clears every highlight.
		Assert.Equal(PauseMenu.PauseMenuButton.none, pause.CheckHit(new RaycastHit { collider = meter.fillTransform.gameObject.AddComponent<BoxCollider>() }));
		Assert.DoesNotContain(labels, l => l.color == Color.red);
	}

	[Fact]
	public void MenuGridDrawsACardPerLevelAndSelectsOnceOnASwipeDown()
	{
		Menu();
		// Looking 90° aside keeps the real menu from acting on the swipe-down below, as the
		// looking-away test in StartTests shows.
		Commands.Look(90, 0);
		GameObject card = MenuController.Instance.GetComponentsInChildren<MenuItemController>()[0].gameObject;
		GameObject root = new GameObject("Grid");
		root.SetActive(false);
		// The first menu card is cloned four times under an inactive root, so the grid starts only
		// once it has its cards as children.
		for (int i = 0; i < 4; i++) {
			((GameObject)Object.Instantiate(card)).transform.parent = root.transform;
		}
		MenuGridController grid = root.AddComponent<MenuGridController>();
		root.SetActive(true);
		// Three level datas fill three cards and deactivate the fourth. GetComponentsInChildren
		// skips inactive objects, so cards holds three. Levels 2 and 3 are locked and show their
		// padlocks.
		grid.levelDatas = World.Game.gameData.levelDatas;
		MenuItemController[] cards = root.GetComponentsInChildren<MenuItemController>();
		Assert.Equal(new[] { "Level 1", "Level 2", "Level 3" }, cards.Select(c => c.levelText.text));
		Assert.Equal(new[] { false, true, true }, cards.Select(c => c.padlock.gameObject.activeSelf));
		// With a single level, only the first card stays active.
		grid.levelDatas = World.Game.gameData.levelDatas.GetRange(0, 1);
		Assert.Equal(new[] { true, false, false }, cards.Select(c => c.gameObject.activeSelf));

		int selected = 0;
		EventHandler count = (sender, e) => selected++;
		MenuGridController.SelectHandler += count;
		// SelectHandler is static, so the counter is removed in finally to keep it from outliving
		// the test. Two swipes give one selection, and the game stays in the main menu.
		try {
			Commands.Swipe("down");
			Commands.Swipe("down");
		} finally {
			MenuGridController.SelectHandler -= count;
		}
		Assert.Equal(1, selected);
		Assert.True(World.InState(GameManagerStateType.MainMenuState));
	}

	[Fact]
	public void AStateRunsItsActionsInOrderThenFollowsItsTransition()
	{
		Menu();
		Commands.Look(90, 0);
		GameManager game = World.Game;
		Renderer look = PlayroomItem.Create().gameObject.AddComponent<Renderer>();
		SimpleStateGameObject machine = Make<SimpleStateGameObject>("Machine");
		// "Run" pauses 0.5 s, fades the camera and the audio out, waits for any key, and then
		// raises "Done" on the machine. The machine follows the transition to the hide state,
		// which hides the item.
		GenericState run = GenericState.Create("Run");
		PlayroomItemState hide = PlayroomItemState.Create(PlayroomItemStateType.HideState);
		run.AddTransition("Done", hide.Name);
		run.actionPlayer.AddAction(PauseAction.Create(0.5f));
		run.actionPlayer.AddAction(CameraFadeAction.Create(game, false));
		run.actionPlayer.AddAction(AudioFadeAction.Create(game, false));
		run.actionPlayer.AddAction(AnyKeyDownAction.Create());
		run.actionPlayer.AddAction(CallEventAction.Create(machine, "Done"));
		hide.actionPlayer.AddAction(PlayroomItemHideAction.Create(look.GetComponent<PlayroomItem>()));
		machine.AddState(run);
		machine.AddState(hide);

		machine.SetState("Run");
		// The camera fade begins 0.5 to 0.6 s after SetState, once the pause is over.
		float start = Time.time;
		World.Until(() => game.cameraFadeController.isFading);
		Assert.InRange(Time.time - start, 0.5f, 0.6f);
		World.Until(() => !game.cameraFadeController.isFading);
		Commands.Wait(0.6f);
		Assert.Equal(-80, AudioManager.GetVolume());
		// The renderer stays on until a key is pressed, because the key wait sits between the
		// fades and "Done".
		Assert.True(look.enabled);
		Commands.Press("Jump");
		Assert.False(look.enabled);
	}

	[Fact]
	public void ActionPlayerRestartsFromItsFirstActionAndStopsInTheMiddle()
	{
		Menu();
		GameObject target = new GameObject("Target");
		// The player waits 1 s and then adds a BoxCollider. Restarting it at 0.5 s begins again
		// from the pause, so the collider appears at about 1.5 s rather than 1.0 s. It is absent
		// at 1.3 s and present at 1.55 s.
		ActionPlayer player = Run(PauseAction.Create(1), AddComponentAction.Create(target, typeof(BoxCollider)));
		Commands.Wait(0.5f);
		player.Start();
		Commands.Wait(0.8f);
		Assert.Null(target.GetComponent<BoxCollider>());
		Commands.Wait(0.25f);
		Assert.NotNull(target.GetComponent<BoxCollider>());
		Assert.False(player.isPlaying);

		player = Run(PauseAction.Create(0.5f), AddComponentAction.Create(target, typeof(SphereCollider)));
		Commands.Wait(0.2f);
		// Stopping during the 0.5 s pause means the later action never runs, even after a further
		// second.
		player.Stop();
		Commands.Wait(1);
		Assert.Null(target.GetComponent<SphereCollider>());
		Assert.False(player.isPlaying);
	}

	[Fact]
	public void LibraryActionsDoWhatTheySay()
	{
		Menu();
		GameObject target = new GameObject("Target");
		target.AddComponent<BoxCollider>();
		Make<SphereCollider>("Child").transform.parent = target.transform;
		// The BoxCollider already present is not doubled, and the child's SphereCollider is
		// removed. Both results are checked after a frame.
		Run(AddComponentAction.Create(target, typeof(BoxCollider)), RemoveComponentAction.Create(target, typeof(SphereCollider)));
		Commands.Frame();
		Assert.Single(target.GetComponentsInChildren<BoxCollider>());
		Assert.Empty(target.GetComponentsInChildren<SphereCollider>());

		target.transform.localPosition = new Vector3(0, 2, 0);
		GameObjectJumpAction jump = GameObjectJumpAction.Create(target, 2, 2);
		float top = 0;
		// AfterFrame records the highest y reached each frame. From y = 2 the jump peaks between
		// 2.179 and 2.181 and lands back at exactly 2 within a second.
		Commands.AfterFrame = () => top = Math.Max(top, target.transform.localPosition.y);
		Run(jump);
		World.Until(() => jump.isComplete, 1);
		Assert.InRange(top, 2.179f, 2.181f);
		Assert.Equal(2, target.transform.localPosition.y);

		AnyKeyDownAction key = AnyKeyDownAction.Create();
		OculusWarningClearAction warning = OculusWarningClearAction.Create();
		MonitorStartAction signpost = MonitorStartAction.Create(World.Game);
		// The warning-clear action completes within 0.5 s without input, while the any-key action
		// keeps waiting until Jump is pressed.
		Run(warning, key);
		Run(signpost);
		Commands.Wait(0.5f);
		Assert.True(warning.isComplete);
		Assert.False(key.isComplete);
		// A hit on an untagged object leaves the signpost monitor incomplete. It is complete after
		// a hit on a SignpostCollider object followed by its Destroy call.
		ProjectileManager.RegisterHit(target, target);
		Assert.False(signpost.isComplete);
		target.tag = "SignpostCollider";
		ProjectileManager.RegisterHit(target, target);
		signpost.Destroy();
		Assert.True(signpost.isComplete);
		Commands.Press("Jump");
		Assert.True(key.isComplete);

		PlayroomItem item = PlayroomItem.Create();
		Renderer look = Make<Renderer>("Look");
		look.transform.parent = item.transform;
		// Hide and show switch the child renderer off and on within the Run call. Delete removes
		// the item and its child after a frame.
		Run(PlayroomItemHideAction.Create(item));
		Assert.False(look.enabled);
		Run(PlayroomItemShowAction.Create(item));
		Assert.True(look.enabled);
		Run(PlayroomItemDeleteAction.Create(item));
		Commands.Frame();
		Assert.True(item == null && look == null);
	}

	[Fact]
	public void StatesFollowKnownTransitionsAndPlayroomsTearDownTheirItems()
	{
		Menu();
		GameObject target = new GameObject("Target");
		SimpleStateManager manager = SimpleStateManager.Create();
		GenericState a = GenericState.Create("A");
		PlayroomItemState b = PlayroomItemState.Create(PlayroomItemStateType.ShowState);
		a.AddTransition("Go", b.Name);
		a.AddTransition("Lost", "Nowhere");
		a.actionPlayer.AddAction(PauseAction.Create(0.5f));
		a.actionPlayer.AddAction(AddComponentAction.Create(target, typeof(BoxCollider)));
		manager.AddState(a);
		manager.AddState(b);
		// Setting the unknown state "Nowhere" leaves A current. So do an event whose transition
		// names a missing state and an event A has no transition for.
		manager.SetState("A");
		manager.SetState("Nowhere");
		a.HandleEvent(null, new GenericEventArgs("Lost"));
		a.HandleEvent(null, new GenericEventArgs("Unknown"));
		Assert.Same(a, manager.currentState);
		// "Go" moves the manager to b before A's 0.5 s pause ends, so A's collider action never
		// runs. The lone state's event, raised outside any manager, does not restart A either.
		a.HandleEvent(null, new GenericEventArgs("Go"));
		Assert.Same(b, manager.currentState);
		GenericState lone = GenericState.Create("Lone");
		lone.AddTransition("Go", "A");
		lone.HandleEvent(null, new GenericEventArgs("Go"));
		Commands.Wait(1);
		Assert.Null(target.GetComponent<BoxCollider>());

		SimpleStateGameObject machine = Make<SimpleStateGameObject>("Machine");
		GenericState x = GenericState.Create("X");
		GenericState y = GenericState.Create("Y");
		x.AddTransition("Go", "Y");
		y.actionPlayer.AddAction(AddComponentAction.Create(machine.gameObject, typeof(BoxCollider)));
		machine.AddState(x);
		machine.AddState(y);
		// A machine with no current state ignores events. After SetState("X"), the "Go" event
		// enters Y, whose collider action runs at once.
		machine.HandleEvent(null, new GenericEventArgs("Go"));
		Assert.Null(machine.GetComponent<BoxCollider>());
		machine.SetState("X");
		machine.HandleEvent(null, new GenericEventArgs("Go"));
		Assert.NotNull(machine.GetComponent<BoxCollider>());

		GameObject room = new GameObject("Room");
		// The room is inactive while the items are parented, so on activation the playroom
		// collects both items as its children, in hierarchy order.
		room.SetActive(false);
		Playroom playroom = room.AddComponent<Playroom>();
		PlayroomItem[] items = { PlayroomItem.Create(), PlayroomItem.Create() };
		foreach (PlayroomItem item in items) {
			item.transform.parent = room.transform;
		}
		GameObject main = new GameObject("Main");
		items[0].mainGameObject = main;
		room.SetActive(true);
		Assert.Equal<AbstractPlayroomItem>(items, playroom.children);
		Assert.False(playroom.isReady);
		items[1].AddState(GenericState.Create("Idle"));
		// The event and the missing state name are both ignored, and currentState stays null until
		// a known state is set.
		items[1].HandleEvent(null, new GenericEventArgs("Go"));
		items[1].SetState("Missing");
		Assert.Null(items[1].currentState);
		items[1].SetState("Idle");
		Assert.Equal("Idle", items[1].currentState.Name);
		// Tearing down the room removes the room, both items, and the Main object linked from the
		// first item, even though Main is not a child of the room.
		playroom.Destroy();
		Commands.Frame();
		Assert.True(room == null && items[0] == null && items[1] == null && main == null);
	}
}
