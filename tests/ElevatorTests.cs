/*
 * Drives the elevator scripts through whole levels in a simulated host. Level builds a scene with
 * a floor, a walker on the player body, a DynamicMap, an entrance shaft and an exit shaft from
 * Shaft. Each test then advances time with Host.Run or Host.Frame and checks car heights, sounds,
 * goal and thought texts and PlayerPrefs. Car finds a car through the shaft names Shaft gives, and
 * Hotel reworks the entrance car into the hotel kind that EnterHotelCar boards. Calling Level a
 * second time in one test checks what PlayerPrefs and the static Inventory counts carry into the
 * next build.
 */
using UnityEngine;
using Xunit;

// The elevators and the level flow.
public class ElevatorTests : SceneTest {

	// A shaft with its car and the pieces the car's scripts find around it.
	static Elevator Shaft (string name, bool exit, float carHeight) {
		// The car is made a child named Elevator under a named shaft object, so Car can tell the
		// entrance car from the exit car by the shaft's name.
		Transform shaft = Rig.Make(name).transform;
		GameObject car = Rig.Make("Elevator", shaft, typeof(ParticleSystem));
		car.transform.position = new Vector3(0f, carHeight, 0f);
		// The looping clip is the car's moving sound; ArrivalRidesDownThenSetsTheLevelsGoal uses
		// its isPlaying to tell a car in motion from one that has landed.
		AudioSource loop = car.AddComponent<AudioSource>();
		loop.clip = new AudioClip("elevatorLoop", 2f);
		loop.loop = true;
		Elevator elevator = Rig.Add<Elevator>(car);
		// The two flags are always opposite, so each shaft's Elevator runs exactly one of the
		// arrival or exit behaviours.
		elevator.elevatorEntrance = !exit;
		elevator.elevatorExit = exit;
		// These children are looked up by name around the shaft: the arrival tests check the fall
		// trigger, the sides smoke, the shadow corpse and both Elevator Border components.
		Rig.Make("Fall Trigger", shaft, typeof(BoxCollider));
		Rig.Make("Sides Smoke", Rig.Make("Bottom", shaft).transform, typeof(ParticleSystem));
		Rig.Make("Shadow Corpse", Rig.Make("ShadowCorpseIdle", shaft).transform);
		Rig.Make("Elevator Border", shaft, typeof(ElevatorCollision));
		// Only the exit car gets the wheel, dials, lights, riding trigger and power bar, so any
		// test that turns the wheel or rides out has to use the Exit shaft.
		if (exit) {
			Transform group = Rig.Make("Elevator Wheel Group", car.transform).transform;
			GameObject wheel = Rig.Make("Elevator Wheel", group, typeof(Animation));
			Rig.Add<ElevatorSwitch>(wheel);
			Rig.Make("Spoke", wheel.transform);
			Rig.Make("Dial01", group);
			Rig.Make("Dial02", group);
			// The On light starts disabled and the Off light enabled. With exitOpen set true
			// below, ExitBarLightsUpOnceWhenOpened expects On to be lit by the time Level returns.
			Rig.Make("Point light", Rig.Make("On", car.transform).transform, typeof(Light)).GetComponent<Light>().enabled = false;
			Rig.Make("Point light", Rig.Make("Off", car.transform).transform, typeof(Light));
			Rig.Make("Elevator Trigger", car.transform, typeof(BoxCollider), typeof(ElevatorTrigger));
			GameObject bar = Rig.Make("Exit Bar Blocker", shaft);
			bar.AddComponent<AudioSource>().clip = new AudioClip("powerOn", 1f);
			// exitOpen true gives the exit power; ExitHintsTellWhatIsMissingAtMostEveryTenSeconds
			// clears it to get the no-power hint.
			bar.AddComponent<ExitBarBlocker>().exitOpen = true;
		}
		return elevator;
	}

	static void Level (int level, string scene = "Dungeon", System.Action build = null) {
		SceneTest.Level(scene, level, () => {
			Rig.Floor(new Vector3(0f, -0.5f, 10f));
			// The Dungeon scene names its body ThePlayer and every other scene names it
			// ThePlayer02, matching the names the test bodies look up.
			GameObject body = GameObject.Find(scene == "Dungeon" ? "ThePlayer" : "ThePlayer02");
			body.transform.position = new Vector3(0f, 1f, 10f);
			Rig.Add<FPSWalkerEnhanced>(body);
			// ElevatorTrigger puts the player back under DynamicMap on leaving the car, as
			// RidingTheExitCarCarriesThePlayerAndStartsTheExitOnce checks.
			Rig.Make("DynamicMap");
			// For level 1 the entrance car starts 8 up so it can ride down to 0.2. Level 9 starts
			// it already at 0.2, which lets that level's goal appear within 0.1 s. At level 4 the
			// car is expected at about -8 within 0.1 s, so it can rise from there.
			Shaft("Entrance", false, level == 9 ? 0.2f : 8f);
			Shaft("Exit", true, 0.2f);
			// build runs last, after both shafts exist, so extra pieces can refer to them.
			if (build != null) build();
		});
	}

	/// <summary>
	/// Both cars are named Elevator, so the search goes through the shaft's name first.
	/// </summary>
	static Elevator Car (string shaft) { return GameObject.Find(shaft).transform.Find("Elevator").GetComponent<Elevator>(); }

	[Fact]
	public void ArrivalRidesDownThenSetsTheLevelsGoal () {
		Level(1);
		Transform car = Car("Entrance").transform;
		// After 10 s the car must be between its start at 8 and its floor at 0.2 with the loop
		// playing. After 20.1 s in all it must stand exactly at 0.2 with the loop stopped.
		Host.Run(10f);
		Assert.InRange(car.position.y, 0.3f, 7.9f);
		Assert.True(car.GetComponent<AudioSource>().isPlaying);
		Host.Run(10.1f);
		Assert.Equal(0.2f, car.position.y);
		Assert.False(car.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("doorOpen", Host.sounds);
		// The goal and thought texts are checked only after one more frame following the landing.
		Host.Frame();
		Assert.Equal("EXPLORE THE BASEMENT FOR CLUES", Goal);
		Assert.Equal("What kind of basment is this?!", Thought);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Scare"));
		// Landing sets runOnce on both borders; RoomAroundTheCarMakesWay shows that a set runOnce
		// stops ElevatorCollision from hiding more pieces.
		Assert.True(GameObject.Find("Entrance").transform.Find("Elevator Border").GetComponent<ElevatorCollision>().runOnce);
		Assert.True(GameObject.Find("Exit").transform.Find("Elevator Border").GetComponent<ElevatorCollision>().runOnce);
		Assert.False(GameObject.Find("Entrance").transform.Find("ShadowCorpseIdle").Find("Shadow Corpse").gameObject.activeSelf);
		Assert.False(Rig.Script<Timer>("Game Manager").startTimer);
	}

	[Fact]
	public void ArrivalRisesOnTheBurningLevelsAndStartsTheTimer () {
		Level(4);
		Transform car = Car("Entrance").transform;
		// At level 4 the car is already near -8 after 0.1 s and rises for about 20 s to 0.2, with
		// the fall trigger off and the shaft smoke playing.
		Host.Run(0.1f);
		Assert.InRange(car.position.y, -8f, -7.9f);
		Assert.False(GameObject.Find("Fall Trigger").GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("Sides Smoke").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(20f);
		Assert.Equal(0.2f, car.position.y);
		Assert.Equal("ESCAPE THE DUNGEON BEFORE IT BURNS", Goal);
		Assert.True(Rig.Script<Timer>("Game Manager").startTimer);
		Assert.False(Rig.Script<Timer>("Game Manager").hellmode);

		// Level 9 builds its entrance car already at 0.2, so after 0.1 s the hell-mode goal and
		// the hellmode flag are set.
		Level(9);
		Host.Run(0.1f);
		Assert.Equal("COLLECT AS MANY SKULLS AS YOU CAN", Goal);
		Assert.True(Rig.Script<Timer>("Game Manager").hellmode);
	}

	[Fact]
	public void LevelEightPutsThePlayerInTheEndCar () {
		Level(8, "End");
		// The comparison is to one decimal place.
		Assert.Equal(-12.64f, GameObject.Find("ThePlayer02").transform.position.y, 1);
	}

	[Fact]
	public void ExitRidesUpAndLoadsTheNextLevel () {
		Level(2);
		// Both Inventory counts are set before Exit, so the end of the ride can record
		// Level2Newspaper and is expected to reset artifact to 0.
		Inventory.artifact = 1;
		Inventory.newspaper = 1;
		Elevator exit = Car("Exit");
		// Setting unlocked directly lets Exit start the ride without first connecting and turning
		// the wheel.
		exit.transform.Find("Elevator Wheel Group").GetComponentInChildren<ElevatorSwitch>().unlocked = true;
		exit.Exit();
		Host.Frame();
		Assert.False(GameObject.Find("ThePlayer").GetComponent<FPSWalkerEnhanced>().enabled);
		Assert.Contains("doorClose", Host.sounds);
		// At 19.9 s the loaded level is still 3; by 20.1 s it is 0. Both dungeon-time records are
		// expected to hold the run's time of about 20 s.
		Host.Run(19.9f);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Newspaper"));
		Assert.InRange(PlayerPrefs.GetFloat("longestDungeonTime"), 20f, 20.2f);
		Assert.InRange(PlayerPrefs.GetFloat("quickestDungeonTime"), 20f, 20.2f);
		Assert.Equal(0, Inventory.artifact);
	}

	[Fact]
	public void ExitHintsTellWhatIsMissingAtMostEveryTenSeconds () {
		Level(2);
		Elevator exit = Car("Exit");
		// The first Exit comes a frame into the level, with no artifact, and gets the
		// missing-wheel hint.
		Host.Frame();
		exit.Exit();
		Assert.Contains("THE TURNING WHEEL IS MISSING", Goals);
		Assert.Contains("I need to look around more", Thoughts);
		Inventory.artifact = 1;
		// At 9.9 s after the first hint, the second Exit connects the wheel and shows the spoke,
		// but it may not show a new hint yet. At 10.1 s the turn-the-wheel hint appears, so hints
		// are at least 10 s apart.
		Host.Run(9.9f);
		exit.Exit();
		Assert.Contains("connectWheel", Host.sounds);
		Assert.True(GameObject.Find("Spoke").activeSelf);
		Assert.DoesNotContain("TURN THE WHEEL TO EXIT", Goals);
		Host.Run(0.2f);
		exit.Exit();
		Assert.Contains("TURN THE WHEEL TO EXIT", Goals);
		// With power cut and another 10.1 s gone, the next Exit reports the missing power before
		// anything else.
		GameObject.Find("Exit Bar Blocker").GetComponent<ExitBarBlocker>().exitOpen = false;
		Host.Run(10.1f);
		exit.Exit();
		Assert.Contains("THE ELEVATOR HAS NO POWER", Goals);
		Assert.Contains("I need to find a switch to restore power", Thoughts);
	}

	/// <summary>
	/// This is the same unlock-and-exit step as ExitRidesUpAndLoadsTheNextLevel; callers set the
	/// Inventory counts first.
	/// </summary>
	static void ExitWithWheel () {
		Elevator exit = Car("Exit");
		exit.transform.Find("Elevator Wheel Group").GetComponentInChildren<ElevatorSwitch>().unlocked = true;
		exit.Exit();
	}

	[Fact]
	public void LastStoryLevelCompletesTheSetAndGoesToTheSubwayOnTheMusicsFade () {
		// Newspapers for levels 1 to 6 are already recorded, so collecting level 7's completes the
		// set.
		for (int i = 1; i <= 6; i++) PlayerPrefs.SetInt("Level" + i + "Newspaper", 1);
		Level(7, "Dungeon", () => {
			GameObject music = Rig.Make("Music");
			music.AddComponent<AudioSource>().clip = new AudioClip("placed", 60f);
			Host.Inspect(music.AddComponent<MusicControl>());
		});
		Inventory.newspaper = 1;
		ExitWithWheel();
		// The music is not turned down at 3 s but is by 13.1 s. The loaded level is 4 and Level is
		// 8 by 15.3 s.
		Host.Run(3f);
		Assert.False(MusicControl.volDown);
		Host.Run(10.1f);
		Assert.True(MusicControl.volDown);
		Host.Run(2.2f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(8, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1234567, PlayerPrefs.GetInt("Newspaper Set Complete"));
	}

	[Fact]
	public void FilmIsCountedOnlyTheFirstTime () {
		Level(4);
		Inventory.artifact = 1;
		ExitWithWheel();
		// The first level 4 exit with an artifact records Level4Film, counts one film and moves
		// Level to 5. Playing level 4 again with the film leaves totalFilm at 1.
		Host.Run(20.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Level4Film"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalFilm"));
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));

		Level(4);
		Inventory.artifact = 1;
		ExitWithWheel();
		Host.Run(20.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("totalFilm"));
	}

	[Fact]
	public void LevelHundredLeadsToLevelOneEvenWhenBothEndsOfTheRideComeTogether () {
		Level(100);
		Transform car = Car("Exit").transform;
		ExitWithWheel();
		// Frames run until the exit car reaches 8, capped at 1100 frames so a stalled car cannot
		// loop forever.
		for (int i = 0; i < 1100 && car.position.y < 7.9999f; i++) Host.Frame();
		// Zeroing the listener volume before the next frame makes that one frame see the car at
		// the top and the volume at zero together. Level 100 must still lead to loaded level 0 and
		// Level 1.
		AudioListener.volume = 0f;
		Host.Frame();
		Assert.Equal(8f, car.position.y);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	static void Hotel (int level, System.Action build = null) {
		Level(level, "Main", () => {
			Transform car = Car("Entrance").transform;
			// The entrance car is switched to the hotel kind and set at 0.7, the height the hotel
			// tests expect it to fall below once it rides.
			car.GetComponent<Elevator>().elevatorEntrance = false;
			car.GetComponent<Elevator>().elevatorHotelEntrance = true;
			car.position = new Vector3(0f, 0.7f, 0f);
			Rig.Make("Elevator Trigger", car, typeof(BoxCollider), typeof(ElevatorTrigger));
			// Host.Inspect is called on the trigger placed in the car that EnterHotelCar sends its
			// message to.
			Host.Inspect(car.Find("Elevator Trigger").GetComponent<ElevatorTrigger>());
			Rig.Make("Elevator Base Trigger", car, typeof(BoxCollider));
			// The door has no parent and carries both clips, whose playback the hotel tests check
			// through Animation.IsPlaying.
			GameObject door = Rig.Make("Elevator Door", null, typeof(BoxCollider), typeof(AudioSource));
			Animation clips = door.AddComponent<Animation>();
			clips.AddClip("elevator-door-close", 1f);
			clips.AddClip("elevator-door-open", 1f);
			Rig.Add<Door>(door);
			if (build != null) build();
		});
	}

	static void EnterHotelCar () {
		GameObject trigger = Car("Entrance").transform.Find("Elevator Trigger").gameObject;
		// The message goes to the trigger directly with ThePlayer02's collider, because the Main
		// scene's body has that name.
		trigger.SendMessage("OnTriggerEnter", GameObject.Find("ThePlayer02").GetComponent<Collider>());
	}

	[Fact]
	public void HotelCarPreloadsTheFirstLevelAndActivatesItAfterItsFade () {
		Hotel(3);
		EnterHotelCar();
		// Boarding takes the walker away and forces the door shut at once.
		Assert.True(Camera.main.transform.GetComponentInParent<Interactions>().onElevator);
		Assert.False(GameObject.Find("ThePlayer02").GetComponent<FPSWalkerEnhanced>().enabled);
		Assert.True(GameObject.Find("Elevator Door").GetComponent<Door>().forceClose);
		Assert.True(GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close"));
		// By 3.1 s the base trigger is off and the walker is back. By 5.1 s the car has begun to
		// sink. The loaded level is still 3 at 22.9 s and has become 2 by 23.1 s, with the music
		// turned down.
		Host.Run(3.1f);
		Assert.False(GameObject.Find("Elevator Base Trigger").GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("ThePlayer02").GetComponent<FPSWalkerEnhanced>().enabled);
		Host.Run(2f);
		Assert.True(Car("Entrance").transform.position.y < 0.7f);
		Host.Run(17.8f);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(MusicControl.volDown);
	}

	[Fact]
	public void LevelSixHotelCarSticksOnceThenRides () {
		Hotel(6, () => {
			// The scare light starts inactive, so Find can only see it once something has
			// activated it.
			Rig.Make("Scare Light", Rig.Make("Hallway Light Scare").transform).SetActive(false);
			HallwayLights lights = Rig.Add<HallwayLights>(Rig.Make("Lights"));
			lights.light01 = Rig.Make("Light 01");
			// One object fills light02 to light05 and another fills light06 to light10; the test
			// checks only Light 01 and that shared Light 06-10.
			lights.light02 = lights.light03 = lights.light04 = lights.light05 = Rig.Make("Light 02-05");
			lights.light06 = lights.light07 = lights.light08 = lights.light09 = lights.light10 = Rig.Make("Light 06-10");
		});
		// With Level6Scare already set, the car does not leave straight away; the door stays open
		// while it sticks.
		PlayerPrefs.SetInt("Level6Scare", 1);
		EnterHotelCar();
		Door door = Rig.Script<Door>("Elevator Door");
		Assert.True(door.open);
		// Times add up from boarding. The stuck sound plays by 4.1 s and the scare light is active
		// by 8.1 s. By 13.1 s open is false while the open clip plays. Light 01 is gone by 18.1 s
		// and Light 06-10 by 20.6 s. DelayedLiftScare is set between 20.6 and 33.2 s, and the car
		// sinks by 36.3 s.
		Host.Run(4.1f);
		Assert.Contains("elevatorStuckSound", Host.sounds);
		Host.Run(4f);
		Assert.NotNull(GameObject.Find("Scare Light"));
		Host.Run(5f);
		Assert.False(door.open);
		Assert.True(door.GetComponent<Animation>().IsPlaying("elevator-door-open"));
		Host.Run(5f);
		Assert.Null(GameObject.Find("Light 01"));
		Host.Run(2.5f);
		Assert.Null(GameObject.Find("Light 06-10"));
		Assert.Equal(0, PlayerPrefs.GetInt("DelayedLiftScare"));
		Host.Run(12.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("DelayedLiftScare"));
		Host.Run(3.1f);
		Assert.True(Car("Entrance").transform.position.y < 0.7f);
	}

	[Fact]
	public void RidingTheExitCarCarriesThePlayerAndStartsTheExitOnce () {
		Level(2);
		GameObject trigger = Car("Exit").transform.Find("Elevator Trigger").gameObject;
		Collider player = GameObject.Find("ThePlayer").GetComponent<Collider>();
		// A frame passes before the player enters, as in the hints test, so the first hint appears
		// on entry.
		Host.Frame();
		trigger.SendMessage("OnTriggerEnter", player);
		Host.Frame();
		Assert.True(Camera.main.transform.GetComponentInParent<Interactions>().onElevator);
		Assert.Equal("THE TURNING WHEEL IS MISSING", Goal);
		trigger.SendMessage("OnTriggerStay", player);
		// While the player is inside, each stay parents the player to the trigger so the body
		// moves with the car, and walking stays on until the exit can start.
		Assert.Same(trigger.transform, player.transform.parent);
		Assert.True(GameObject.Find("ThePlayer").GetComponent<FPSWalkerEnhanced>().enabled);
		Inventory.artifact = 1;
		Car("Exit").transform.Find("Elevator Wheel Group").GetComponentInChildren<ElevatorSwitch>().unlocked = true;
		trigger.SendMessage("OnTriggerStay", player);
		// Two stays after the wheel is unlocked must still start the exit only once, which the
		// single doorClose shows.
		trigger.SendMessage("OnTriggerStay", player);
		Host.Frame();
		Assert.False(GameObject.Find("ThePlayer").GetComponent<FPSWalkerEnhanced>().enabled);
		Assert.Single(Host.sounds.FindAll(s => s == "doorClose"));
		trigger.SendMessage("OnTriggerExit", player);
		Assert.False(Camera.main.transform.GetComponentInParent<Interactions>().onElevator);
		// Leaving the car hands the body back to DynamicMap and clears onElevator.
		Assert.Same(GameObject.Find("DynamicMap").transform, player.transform.parent);
	}

	[Fact]
	public void WheelPartsShowOnceConnectedAndTurnOnce () {
		Level(2);
		ElevatorSwitch wheel = Rig.Script<ElevatorSwitch>("Elevator Wheel");
		Transform group = wheel.transform.parent;
		Assert.False(wheel.transform.Find("Spoke").gameObject.activeSelf);
		Assert.False(group.Find("Dial01").gameObject.activeSelf);
		Assert.False(group.Find("Dial02").gameObject.activeSelf);
		// lockCounter starts somewhere between 4 and 7.
		Assert.InRange(wheel.lockCounter, 4f, 7f);
		wheel.ConnectWheel();
		// Each call is made twice to show it takes effect once: one connectWheel sound and one
		// openElevatorSound.
		wheel.ConnectWheel();
		Assert.True(wheel.transform.Find("Spoke").gameObject.activeSelf);
		Assert.Single(Host.sounds.FindAll(s => s == "connectWheel"));
		wheel.ElevatorStart();
		wheel.ElevatorStart();
		Assert.True(wheel.GetComponent<Animation>().IsPlaying("elevator-wheel-turn"));
		Assert.Single(Host.sounds.FindAll(s => s == "openElevatorSound"));

		Inventory.artifact = 1;
		// Holding the artifact when the Main scene is built at level 2 shows the spoke and Dial02
		// from the start.
		Level(2, "Main");
		Transform shown = GameObject.Find("Elevator Wheel").transform;
		Assert.True(shown.Find("Spoke").gameObject.activeSelf);
		Assert.True(shown.parent.Find("Dial02").gameObject.activeSelf);
	}

	static GameObject Piece (string name, Transform parent, Vector3 at) {
		GameObject piece = Rig.Make(name, parent, typeof(BoxCollider));
		piece.transform.position = at;
		return piece;
	}

	[Fact]
	public void RoomAroundTheCarMakesWay () {
		GameObject near = null, far = null;
		Scene("Dungeon", () => {
			near = Piece("Door", null, new Vector3(1.5f, 0f, 0f));
			far = Piece("Door", null, new Vector3(0f, 0f, -3f));
			// Both layer masks are 1, which the detection by ElevatorCollision and ExitOrientation
			// relies on.
			Rig.Make("Elevator Border", null, typeof(ElevatorCollision)).GetComponent<ElevatorCollision>().myLayerMask = 1;
			Piece("RoomCeiling", null, new Vector3(5f, 4f, 0f));
			GameObject exit = Rig.Make("Exit Orientation", null, typeof(ExitOrientation));
			exit.transform.position = new Vector3(5f, 0f, 0f);
			exit.GetComponent<ExitOrientation>().myLayerMask2 = 1;
		});
		// After one frame the door 1.5 from the border is hidden, the door 3 behind it stays, and
		// the ceiling near the exit orientation is gone.
		Host.Frame();
		Assert.False(near.activeSelf);
		Assert.True(far.activeSelf);
		Assert.Null(GameObject.Find("RoomCeiling"));

		GameObject border = GameObject.Find("Elevator Border");
		GameObject column = Rig.Make("Column");
		GameObject inside = Rig.Make("RoomFloorInside");
		GameObject stairs = Rig.Make("Stairs Border", Rig.Make("Stairs", inside.transform).transform, typeof(BoxCollider));
		GameObject pipe = Rig.Make("pipe-bend", null, typeof(BoxCollider));
		// A Column Bounds collider hides its parent Column, while a pipe-bend hides itself.
		border.SendMessage("OnTriggerStay", Rig.Make("Column Bounds", column.transform, typeof(BoxCollider)).GetComponent<Collider>());
		border.SendMessage("OnTriggerStay", pipe.GetComponent<Collider>());
		Assert.False(column.activeSelf);
		Assert.False(pipe.activeSelf);
		// After four stays on the stairs border, RoomFloorInside is still active with its y
		// rotation at 0; the fifth stay hides it.
		for (int i = 0; i < 4; i++) border.SendMessage("OnTriggerStay", stairs.GetComponent<Collider>());
		Assert.True(inside.activeSelf);
		Assert.Equal(0f, inside.transform.localEulerAngles.y, 3);
		border.SendMessage("OnTriggerStay", stairs.GetComponent<Collider>());
		Assert.False(inside.activeSelf);

		GameObject late = Rig.Make("pipe-bend", null, typeof(BoxCollider));
		// Once runOnce is set, as the arrival sets it, the border leaves new pieces alone.
		border.GetComponent<ElevatorCollision>().runOnce = true;
		border.SendMessage("OnTriggerStay", late.GetComponent<Collider>());
		Assert.True(late.activeSelf);

		GameObject bounds = Rig.Make("Stairs Bounds", null, typeof(StairsBounds));
		GameObject door = Rig.Make("Wood Door");
		// StairsBounds hides the parent Wood Door of a touching Door collider.
		bounds.SendMessage("OnTriggerStay", Rig.Make("Door", door.transform, typeof(BoxCollider)).GetComponent<Collider>());
		Assert.False(door.activeSelf);
	}

	[Fact]
	public void ExitBlockerHoldsTheLiftUntilTheLevelsScare () {
		Level(2, "Main", () => {
			Rig.Make("GirlRun Trigger", null, typeof(GirlRun));
			Rig.Make("Elevator Door", null, typeof(BoxCollider));
			Rig.Make("Blocker", null, typeof(BoxCollider), typeof(ExitBlocker));
		});
		GameObject blocker = GameObject.Find("Blocker");
		Collider player = GameObject.Find("ThePlayer02").GetComponent<Collider>();
		blocker.SendMessage("OnTriggerEnter", player);
		// Entering twice without Level2Scare locks the elevator door's collider and gives the
		// thought only once.
		blocker.SendMessage("OnTriggerEnter", player);
		Host.Frame();
		Assert.False(GameObject.Find("Elevator Door").GetComponent<Collider>().enabled);
		Assert.Equal("What is in Room 313 I wonder...", Thought);
		Assert.Empty(Thoughts);

		// With the level's scare recorded, the blocker leaves the elevator door's collider
		// enabled.
		PlayerPrefs.SetInt("Level2Scare", 1);
		Level(2, "Main", () => {
			Rig.Make("GirlRun Trigger", null, typeof(GirlRun));
			Rig.Make("Elevator Door", null, typeof(BoxCollider));
			Rig.Make("Blocker", null, typeof(BoxCollider), typeof(ExitBlocker));
		});
		GameObject.Find("Blocker").SendMessage("OnTriggerEnter", GameObject.Find("ThePlayer02").GetComponent<Collider>());
		Assert.True(GameObject.Find("Elevator Door").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void LevelFourBlocksAgainWhileThePowerIsOff () {
		Level(4, "Main", () => {
			// In level 4 the blocker switches to its second state and asks for power, in the given
			// order of two thoughts, while the door stays locked.
			Rig.Make("Ghost Trigger", null, typeof(GhostSkullTrigger)).GetComponent<GhostSkullTrigger>().ghostSkullTrigger = true;
			Rig.Make("PowerSwitch", null, typeof(StaffPower));
			Rig.Make("Elevator Door", null, typeof(BoxCollider));
			Rig.Make("Blocker", null, typeof(BoxCollider), typeof(ExitBlocker));
		});
		GameObject.Find("Blocker").SendMessage("OnTriggerEnter", GameObject.Find("ThePlayer02").GetComponent<Collider>());
		ExitBlocker blocker = Rig.Script<ExitBlocker>("Blocker");
		Assert.False(blocker.BlockerTrigger);
		Assert.True(blocker.BlockerTrigger02);
		Assert.Equal(new[] { "I need to restore power on this floor...", "Where's the Staff Room?" }, Thoughts);
		Assert.False(GameObject.Find("Elevator Door").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ExitBarLightsUpOnceWhenOpened () {
		Level(2);
		ExitBarBlocker bar = Rig.Script<ExitBarBlocker>("Exit Bar Blocker");
		Transform car = Car("Exit").transform;
		Assert.True(car.Find("On").Find("Point light").GetComponent<Light>().enabled);
		Assert.False(car.Find("Off").Find("Point light").GetComponent<Light>().enabled);
		bar.Open();
		Host.Frame();
		// Opening the bar a second time plays no second powerOn.
		bar.Open();
		Host.Frame();
		Assert.Single(Host.sounds.FindAll(s => s == "powerOn"));
		Assert.True(car.Find("On").Find("Point light").GetComponent<Light>().enabled);
	}

	[Theory]
	[InlineData(3, "Level3Generator")]
	[InlineData(100, "Level0Generator")]
	[InlineData(9, "HellmodeGenerator")]
	[InlineData(8, "Level1Generator")]
	public void LevelPicksItsGenerator (int level, string chosen) {
		PlayerPrefs.SetInt("Level", level);
		GameObject picked = null;
		Scene("Dungeon", () => {
			// Level 2 and Level 7 are never chosen here, so after the pick they must be gone from
			// Find. Levels 8 and 100 map to the Level1 and Level0 generators, and level 9 maps to
			// the hell-mode generator.
			foreach (string name in new[] { "Level0Generator", "Level1Generator", "Level2Generator", "Level3Generator", "Level4Generator", "Level5Generator", "Level6Generator", "Level7Generator", "HellmodeGenerator" }) {
				GameObject generator = Rig.Make(name, null, typeof(RuntimeGeneratorBehaviour));
				if (name == chosen) picked = generator;
			}
			Rig.Make("Level Generator", null, typeof(LevelGeneratorSelect));
		});
		// The chosen generator is renamed Generator and set as its own levelGenerator.
		Assert.Same(picked, GameObject.Find("Generator"));
		Assert.Same(picked, picked.GetComponent<RuntimeGeneratorBehaviour>().levelGenerator);
		Assert.Null(GameObject.Find("Level2Generator"));
		Assert.Null(GameObject.Find("Level7Generator"));
	}
}
