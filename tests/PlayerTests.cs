/*
 * Tests the player characters: the local player's input modes (headset, keyboard, mouse), the
 * computer player's choice of station and target and its action deck, and how hits change health,
 * animation state, sounds and the health meter. State reads the name of the animator's current
 * state. Snowballs finds every live projectile controller. Station, Dummy and Npc build rigs
 * directly in the running scene. Npc builds on Dummy and switches the body to the avatar animator
 * and the NPC controller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static string State(AbstractPlayerContainer player)
	{
		return player.playerAnimator.currentState.Name;
	}

	static ProjectileController[] Snowballs()
	{
		return Object.FindObjectsOfType<ProjectileController>();
	}

	/// <summary>
	/// The deck lists the actions an NPC plays once it holds the station, used by the move-on and
	/// deck-index tests.
	/// </summary>
	static NPCStation Station(Vector3 position, params NPCActionType[] deck)
	{
		GameObject root = new GameObject("Station");
		root.tag = "NPCStation";
		root.transform.position = position;
		NPCStation station = root.AddComponent<NPCStation>();
		station.actionDeck.AddRange(deck);
		return station;
	}

	static PlayerContainer Npc(Vector3 position, params AbstractPlayerContainer[] enemies)
	{
		PlayerContainer npc = Dummy(position);
		npc.enemies.AddRange(enemies);
		npc.playerAnimatorType = PlayerAnimatorType.Avatar;
		npc.playerControllerType = PlayerControllerType.NPC;
		return npc;
	}

	/// <summary>
	/// The kinematic Rigidbody keeps physics from moving the body, so only the game's own code
	/// changes the positions these tests check.
	/// </summary>
	static PlayerContainer Dummy(Vector3 position)
	{
		GameObject root = new GameObject("Player");
		root.tag = "Character";
		root.transform.position = position;
		root.AddComponent<Rigidbody>().isKinematic = true;
		return root.AddComponent<PlayerContainer>();
	}

	[Fact]
	public void Headset_SleepsInMenus_WakesInPlay_TapThrows_SwipesDuckAndStand()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		AbstractPlayerContainer you = World.Game.localPlayerContainer;
		// In the menu, a tap throws nothing.
		Commands.Touch(Vector3.zero);
		Commands.Wait(0.5f);
		Assert.Empty(Snowballs());

		Play.Pick();
		// After a level is picked, a tap starts an attack. A snowball sent by the local player
		// appears within 0.5 s, and the animator is back to Default within a second.
		Commands.Touch(Vector3.zero);
		Assert.Equal("Attacking", State(you));
		World.Until(() => Snowballs().Length > 0, 0.5f);
		Assert.Same(you.gameObject, Snowballs()[0].sender);
		World.Until(() => State(you) == "Default", 1f);
		Commands.Swipe("down");
		Assert.Equal("Ducking", State(you));
		Commands.Swipe("up");
		Assert.Equal("Default", State(you));

		// Cancelling the level and returning to the menu puts the tap back to doing nothing.
		World.Game.HandleEvent(this, new GenericEventArgs(GameManagerStateEventType.CancelLevel.ToString()));
		Play.ToMenu();
		Commands.Touch(Vector3.zero);
		Assert.Equal("Default", State(you));
	}

	[Fact]
	public void KeyboardAndMouse_DriveTheAnimator()
	{
		World.Start();
		World.ToState(GameManagerStateType.InitState);
		AbstractPlayerContainer you = World.Game.localPlayerContainer;
		you.playerControllerType = PlayerControllerType.Keyboard;
		Commands.Frame();
		Vector3 start = you.transform.position;
		// Pushing Vertical at -1 leaves the position unchanged. At +1 for 0.5 s it moves z by
		// about -1, and Horizontal at 1 for 0.25 s turns the body 40 to 50°.
		Host.SetAxis("Vertical", -1f);
		Commands.Wait(0.5f);
		Assert.Equal(start, you.transform.position);
		Host.SetAxis("Vertical", 1f);
		Commands.Wait(0.5f);
		Host.SetAxis("Vertical", 0f);
		Assert.InRange(you.transform.position.z, start.z - 1.1f, start.z - 0.9f);
		Host.SetAxis("Horizontal", 1f);
		Commands.Wait(0.25f);
		Host.SetAxis("Horizontal", 0f);
		Assert.InRange(you.transform.eulerAngles.y, 40f, 50f);

		Commands.Press("Fire1");
		Assert.Equal("Attacking", State(you));
		World.Until(() => Snowballs().Length > 0, 0.5f);
		World.Until(() => State(you) == "Default", 1f);
		// Holding Fire2 keeps the player ducking, and letting go returns it to Default on the next
		// frame.
		Host.SetButton("Fire2", true);
		Commands.Wait(0.5f);
		Assert.Equal("Ducking", State(you));
		Host.SetButton("Fire2", false);
		Commands.Frame();
		Assert.Equal("Default", State(you));

		you.playerControllerType = PlayerControllerType.Mouse;
		Commands.Frame();
		float yaw = you.transform.eulerAngles.y;
		// Mouse X at 1 for 0.1 s yaws 25 to 35°. Mouse Y tilts the aim transform to a local x of
		// 320 to 330°, which is -40 to -30°.
		Host.SetAxis("Mouse X", 1f);
		Host.SetAxis("Mouse Y", 1f);
		Commands.Wait(0.1f);
		Host.SetAxis("Mouse X", 0f);
		Host.SetAxis("Mouse Y", 0f);
		Assert.InRange(you.transform.eulerAngles.y - yaw, 25f, 35f);
		Assert.InRange(you.projectileAimTransform.localRotation.eulerAngles.x, 320f, 330f);
		Commands.Press("Jump");
		Assert.Equal("Attacking", State(you));
	}

	[Fact]
	public void ComputerPlayer_TakesYou_WalksToStation_PlaysItsDeck()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		Play.Pick();
		AbstractPlayerContainer you = World.Game.localPlayerContainer;
		PlayerContainer npc = Play.Player("Snowy1");
		NPCStation station = Object.FindObjectsOfType<NPCStation>().Single();
		Assert.Equal(new[] { you }, npc.enemies);
		// Snowy1 takes the local player as its only enemy and settles as the station's occupant
		// within 0.01 of the station's position.
		World.Until(() => station.occupant == npc && Vector3.Distance(npc.transform.position, station.transform.position) <= 0.01f);

		World.Until(() => State(npc) == "Taunting");
		World.Until(() => State(npc) == "Attacking");
		Vector3 look = you.transform.position - npc.transform.position;
		// For a target straight along +x, look is (1, 0, 0), Atan2 gives 0, and the expected yaw
		// is -90.
		float yaw = Mathf.Atan2(look.z, look.x) * -Mathf.Rad2Deg - 90f;
		// The difference is wrapped into -180 to 180 so that equal headings compare close. With
		// 350 and -10: 360 % 360 = 0, plus 540 gives 540, % 360 gives 180, and minus 180 gives 0.
		Assert.InRange(((npc.transform.eulerAngles.y - yaw) % 360f + 540f) % 360f - 180f, -0.2f, 0.2f);
		World.Until(() => Snowballs().Any(ball => ball.sender == npc.gameObject), 1f);
		// After the throw the NPC ducks, rises above y = 0.05, and lands back at y = 0 in Default
		// within a second.
		World.Until(() => State(npc) == "Ducking");
		World.Until(() => npc.transform.position.y > 0.05f);
		World.Until(() => npc.transform.position.y == 0f && State(npc) == "Default", 1f);
	}

	[Fact]
	public void ComputerPlayer_ChoosesNearestFreeStation_AndNearestLivingEnemy()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		// The dead enemy at distance 4 has health 0. The free station at z = -3 is nearer than the
		// one at -6; the one at -1 is held by near.
		PlayerContainer dead = Dummy(new Vector3(0, 0, -4));
		dead.health = 0;
		PlayerContainer near = Dummy(new Vector3(5, 0, -3));
		PlayerContainer far = Dummy(new Vector3(20, 0, -3));
		NPCStation taken = Station(new Vector3(0, 0, -1));
		taken.occupant = near;
		NPCStation free = Station(new Vector3(0, 0, -3), NPCActionType.Attack);
		Station(new Vector3(0, 0, -6));
		PlayerContainer npc = Npc(new Vector3(0, 0, 0), far, dead, near);

		// From the free station at (0, 0, -3), near is 5 away and far is 20 away. The dead dummy
		// is only 1 away but is passed over, so the NPC first turns toward the station and then
		// toward near.
		World.Until(() => free.occupant == npc, 3f);
		World.Until(() => npc.rotateTarget != null && npc.rotateTarget != free.transform, 5f);
		Assert.Same(near.transform, npc.rotateTarget);
	}

	// Fails while PlayerControllerMoveToStationAction releases the station it stays on (isTargetReached false).
	[Fact]
	public void ComputerPlayer_MovesOnToAFreeConnectedStation_KeepsItsOwnWhenNoneIsFree()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		NPCStation first = Station(new Vector3(0, 0, -2), NPCActionType.MoveNextStation);
		NPCStation next = Station(new Vector3(4, 0, -2), NPCActionType.MoveNextStation, NPCActionType.Pause);
		// The two stations connect both ways. A MoveNextStation card at first sends the NPC to
		// next, freeing first.
		first.connectingStations.Add(next);
		next.connectingStations.Add(first);
		PlayerContainer npc = Npc(new Vector3(0, 0, 0));
		World.Until(() => npc.transform.position == first.transform.position, 5f);
		World.Until(() => first.occupant == null && next.occupant == npc, 3f);
		// With first occupied, the only station connected to next is taken, so the NPC stays at
		// next and keeps it.
		first.occupant = Dummy(first.transform.position);
		World.Until(() => npc.transform.position == next.transform.position, 5f);
		Commands.Wait(1f);
		Assert.Same(npc, next.occupant);
	}

	[Fact]
	public void ComputerPlayer_AtZeroHealthAsksNothing_DeckIndexWraps()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		NPCStation station = Station(new Vector3(0, 0, -2), NPCActionType.Pause, NPCActionType.Taunt);
		PlayerContainer down = Npc(new Vector3(0, 0, 0));
		// At health 0, the NPC never claims the station within 3 s.
		down.health = 0;
		Commands.Wait(3f);
		Assert.Null(station.occupant);

		PlayerContainer npc = Npc(new Vector3(0, 0, 0), Dummy(new Vector3(0, 0, -5)));
		NPCPlayerController controller = (NPCPlayerController)npc.playerController;
		World.Until(() => station.occupant == npc, 3f);
		// Index 3 lies past the end of the two-card deck. The NPC still taunts within 0.2 s of
		// arriving, and the index then reads 0.
		controller.actionDeckIndex = 3;
		World.Until(() => npc.transform.position == station.transform.position, 3f);
		World.Until(() => State(npc) == "Taunting", 0.2f);
		Assert.Equal(0, controller.actionDeckIndex);
	}

	[Fact]
	public void Snowball_HitsComputerPlayer_WhichReactsAndRecovers()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		Play.Pick();
		PlayerContainer npc = Play.Player("Snowy1");
		List<GameObject> hits = new List<GameObject>();
		// OnProjectileHit is static, so the handler is removed in finally.
		ProjectileManager.ProjectileHit onHit = (sender, collided) => hits.Add(collided);
		ProjectileManager.OnProjectileHit += onHit;
		try {
			World.Until(() => State(npc) == "Taunting");
			Commands.Touch(Vector3.zero);
			// hits and Heard are cleared right before the throw's snowball is tracked, so the
			// asserts see only this snowball's hit and sounds.
			hits.Clear();
			World.Until(() => Snowballs().Length > 0, 0.5f);
			ProjectileController snowball = Snowballs()[0];
			Play.Heard.Clear();
			World.Until(() => !snowball.gameObject.activeSelf, 1f);
			Assert.Equal(new[] { npc.gameObject }, hits);
			Assert.Contains("Thud_001", Play.Heard);
			Assert.NotEmpty(Object.FindObjectsOfType<ProjectileParticleSystemController>());
			// One hit takes the NPC to health 2 and to HitReacting on the next frame. It moves to
			// Recovering within 1.1 s and then to Default within 0.6 s.
			Assert.Equal(2, npc.health);
			Commands.Frame();
			Assert.Equal("HitReacting", State(npc));
			World.Until(() => State(npc) == "Recovering", 1.1f);
			World.Until(() => State(npc) == "Default", 0.6f);
		}
		finally {
			ProjectileManager.OnProjectileHit -= onHit;
		}
	}

	[Fact]
	public void Hits_OnYou_BlockedWhenDucking_MeterSoundsSplat_DownAtZero_SnowballLifespan()
	{
		World.Start(World.Returning());
		Play.ToMenu();
		AbstractPlayerContainer you = World.Game.localPlayerContainer;
		GameObject thrower = new GameObject("Thrower");
		Animator splat = you.GetComponentInChildren<CameraSplatController>().GetComponent<Animator>();
		HealthMeterController meter = you.GetComponentInChildren<HealthMeterController>();
		int unsplatted = splat.GetCurrentAnimatorStateInfo(0).fullPathHash;

		// While ducking, a hit only plays Block_001 and health stays at 3.
		you.playerAnimator.Duck();
		Play.Heard.Clear();
		ProjectileManager.RegisterHit(thrower, you.gameObject);
		Assert.Equal(new[] { "Block_001" }, Play.Heard);
		Assert.Equal(3, you.health);
		you.playerAnimator.Stand();

		Play.Heard.Clear();
		// Standing, a hit takes health to 2, starts HitReacting and plays NearDeath_001. The meter
		// shows element 2 but not 3, and the splat animator has left its starting state.
		ProjectileManager.RegisterHit(thrower, you.gameObject);
		Commands.Wait(0.05f);
		Assert.Equal(2, you.health);
		Assert.Equal("HitReacting", State(you));
		Assert.Contains("NearDeath_001", Play.Heard);
		Assert.True(meter.gameObjects[2].activeSelf && !meter.gameObjects[3].activeSelf);
		Assert.NotEqual(unsplatted, splat.GetCurrentAnimatorStateInfo(0).fullPathHash);

		you.health = 1;
		// A hit at health 1 puts the player Down with Death_001, and the meter shows element 0. A
		// further hit leaves health at 0 rather than going below it.
		ProjectileManager.RegisterHit(thrower, you.gameObject);
		Commands.Wait(0.05f);
		Assert.Equal("Down", State(you));
		Assert.Contains("Death_001", Play.Heard);
		Assert.True(meter.gameObjects[0].activeSelf);
		ProjectileManager.RegisterHit(thrower, you.gameObject);
		Assert.Equal(0, you.health);
		Commands.Wait(1f);
		Assert.Equal("Down", State(you));
		// Down lasts while health is 0. Restoring health to 3 returns the player to Default after
		// one frame.
		you.health = 3;
		Commands.Frame();
		Assert.Equal("Default", State(you));

		// A snowball fired straight up is still active at 1.95 s and gone by 2.05 s, so it lives
		// about two seconds.
		ProjectileController snowball = ProjectileManager.CreateProjectile(thrower, you.projectileSpawnPoint, Vector3.up * 1000f, null);
		Commands.Wait(1.95f);
		Assert.True(snowball.gameObject.activeSelf);
		Commands.Wait(0.1f);
		Assert.False(snowball.gameObject.activeSelf);
	}
}
