/*
 * Fires the story and ambient scare triggers against a level built by Rig, then asserts what each
 * one changes in the scene, in PlayerPrefs and in static flags. Trigger scripts are reached by
 * sending OnTriggerEnter, OnTriggerStay or OnTriggerExit with the player's collider, so no physics
 * step is needed. Timed scares are driven by Host.Run instead, with the random seed either fixed
 * by SceneTest or reset by a test before it builds the level. Several tests fire a trigger a
 * second time to check that a scare does not repeat.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The story scares and the ambient scares.
public class ScareTests : SceneTest {

	/// <summary>
	/// The player's CharacterController, which is a Collider, found through the camera's parent
	/// body.
	/// </summary>
	static Collider Player { get { return Camera.main.transform.parent.GetComponent<Collider>(); } }

	/// <summary>
	/// Makes a named object with a BoxCollider and puts the trigger script T on it.
	/// </summary>
	static T Trigger<T> (string name) where T : Component {
		return Rig.Add<T>(Rig.Make(name, null, typeof(BoxCollider)));
	}

	/// <summary>
	/// Calls the trigger handler by message with the player's collider, as physics would on
	/// contact; the message name lets the same helper send stay and exit too.
	/// </summary>
	static void Enter (Component trigger, string message = "OnTriggerEnter") {
		trigger.gameObject.SendMessage(message, Player);
	}

	[Fact]
	public void GhostTriggerIn311ClearsTheRoomAndGivesTheKeyOnce () {
		Door door = null;
		// The door is locked at build, so the assert after the unarmed entry shows that entering
		// alone does nothing.
		Level("Main", 4, () => {
			GameObject room = Rig.Make("Room 311");
			Rig.Make("Mary Idle", room.transform);
			Rig.Make("Ceiling Lamp 03", room.transform);
			Rig.Make("Mary Idle Vanish");
			Rig.Make("311 Blocker").AddComponent<AudioSource>().clip = new AudioClip("thud", 1f);
			GameObject main = Rig.Make("Wood Door Main", Rig.Make("Pivot", Rig.Make("Wood Door 03").transform).transform, typeof(AudioSource));
			door = Rig.Add<Door>(main);
			door.locked = true;
			Trigger<GhostSkullTrigger>("Ghost Trigger");
		});
		GhostSkullTrigger trigger = Rig.Script<GhostSkullTrigger>("Ghost Trigger");
		Enter(trigger);
		Assert.True(door.locked);
		// The test arms the trigger by hand; the first armed entry unlocks the door, destroys Mary
		// Idle Vanish, hides Mary Idle and plays the blocker's thud.
		trigger.ghostSkullTrigger = true;
		Enter(trigger);
		Assert.False(door.locked);
		Assert.Null(GameObject.Find("Mary Idle Vanish"));
		Assert.False(GameObject.Find("Room 311").transform.Find("Mary Idle").gameObject.activeSelf);
		Assert.True(GameObject.Find("311 Blocker").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new[] { "", "YOU HAVE THE KEY TO THE STAFF ROOM" }, Goals);
		// A third entry leaves the thought queue at two, so the scare does not repeat.
		Enter(trigger);
		Assert.Equal(2, Thoughts.Count);
	}

	[Fact]
	public void GirlRunsFrom313Once () {
		Level("Main", 2, () => {
			GameObject group = Rig.Make("GirlRunGroup");
			group.AddComponent<Animation>().AddClip("girl-run", 4f);
			Rig.Make("GirlPray02");
			Rig.Make("Elevator Door", null, typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			// The trigger is armed at build, so one entry runs the whole scare.
			Trigger<GirlRun>("GirlRun Trigger").girlRunTrigger = true;
		});
		Enter(Rig.Script<GirlRun>("GirlRun Trigger"));
		Assert.True(GameObject.Find("GirlRunGroup").GetComponent<Animation>().IsPlaying("girl-run"));
		Assert.Null(GameObject.Find("GirlPray02"));
		Assert.True(GameObject.Find("Elevator Door").GetComponent<Collider>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Scare"));
		// The two girl sounds must come in this order: shock, then laugh.
		Assert.Equal(new[] { "girlShock", "girlLaugh" }, Host.sounds.FindAll(s => s.StartsWith("girl")));
	}

	/// <summary>
	/// Builds a ceiling lamp along the path Ceiling Lamp, Pivot, Lamp, with a looping hum already
	/// playing, so the test can see it stop.
	/// </summary>
	static GameObject CeilingLamp (Transform lights) {
		GameObject lamp = Rig.Make("Lamp", Rig.Make("Pivot", Rig.Make("Ceiling Lamp", lights).transform).transform);
		AudioSource hum = lamp.AddComponent<AudioSource>();
		hum.clip = new AudioClip("hum", 5f);
		hum.loop = true;
		hum.Play();
		Rig.Make("Point light", lamp.transform, typeof(Light));
		Rig.Make("Spot light", lamp.transform, typeof(Light));
		Rig.Make("Line151", Rig.Make("$$$DUMMY.lamp", lamp.transform).transform);
		return lamp;
	}

	[Fact]
	public void LightsGoOutIn304OnceArmed () {
		GameObject lamp = null;
		Level("Main", 3, () => {
			Rig.Make("LightsOff Blocker 01", null, typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			Rig.Make("LightsOff Blocker 02", null, typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			Rig.Make("Elevator Door", null, typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			lamp = CeilingLamp(Rig.Make("Lights").transform);
			Trigger<LightsOff>("LightsOff Trigger");
		});
		LightsOff trigger = Rig.Script<LightsOff>("LightsOff Trigger");
		// An unarmed entry records no scare.
		Enter(trigger);
		Assert.Equal(0, PlayerPrefs.GetInt("Level3Scare"));
		// Once armed, the entry enables the blocker and elevator door colliders, turns off the
		// camera's Light, deactivates the lamp's spot light, stops its hum and raises the heart
		// shock flag.
		trigger.lightsOffTrigger = true;
		Enter(trigger);
		Assert.True(GameObject.Find("LightsOff Blocker 02").GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("Elevator Door").GetComponent<Collider>().enabled);
		Assert.False(Camera.main.transform.Find("Light").GetComponent<Light>().enabled);
		Assert.False(lamp.transform.Find("Spot light").gameObject.activeSelf);
		Assert.False(lamp.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Scare"));
		Assert.True(HeartRate.heartShock);
	}

	[Fact]
	public void BodyBagsShowWhenTheShaftIsSeen () {
		Level("Dungeon", 1, () => {
			foreach (string bag in new[] { "BodyBag01", "BodyBag02" }) {
				GameObject go = Rig.Make(bag);
				Rig.Make("Mesh", go.transform, typeof(Renderer)).GetComponent<Renderer>().enabled = false;
				GameObject chain = Rig.Make("Chain", go.transform, typeof(Renderer));
				chain.GetComponent<Renderer>().enabled = false;
				chain.AddComponent<AudioSource>().clip = new AudioClip(bag + " chain", 2f);
			}
			Rig.Make("MaryElevatorTrigger", GameObject.Find("BodyBag01").transform, typeof(Renderer)).GetComponent<Renderer>().enabled = false;
			Rig.Make("Look Trigger", null, typeof(Renderer), typeof(ElevatorLookTrigger));
		});
		// The test runs 0.1 seconds while the look trigger is not visible, so the bags stay
		// hidden.
		Host.Run(0.1f);
		Assert.False(GameObject.Find("BodyBag02").transform.Find("Mesh").GetComponent<Renderer>().enabled);
		// Marking the look trigger visible shows the bags and rattles each chain, BodyBag01 before
		// BodyBag02.
		GameObject.Find("Look Trigger").GetComponent<Renderer>().isVisible = true;
		Host.Run(0.1f);
		Assert.True(GameObject.Find("BodyBag02").transform.Find("Mesh").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("BodyBag01").transform.Find("Chain").GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { "BodyBag01 chain", "BodyBag02 chain" }, Host.sounds.FindAll(s => s.EndsWith("chain")));
	}

	[Fact]
	public void TrainCarriesThePlayerAway () {
		// End scenes get the player named ThePlayer02 from Level.
		Level("End", 8, () => {
			Rig.Make("Train Door Blocker 01", null, typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			Rig.Make("Train Group", null, typeof(Animation));
			Trigger<LockTrain>("Train Trigger");
		});
		LockTrain train = Rig.Script<LockTrain>("Train Trigger");
		// Entering carries the player away: the body is parented to Train Group, footsteps are
		// muted, dust is hidden and the music is lowered.
		Enter(train);
		Transform player = GameObject.Find("ThePlayer02").transform;
		Assert.True(player.GetComponent<Interactions>().onTrain);
		Assert.Same(GameObject.Find("Train Group").transform, player.parent);
		Assert.True(GameObject.Find("Train Group").GetComponent<Animation>().IsPlaying("train-leave"));
		Assert.True(player.GetComponent<AudioSource>().mute);
		Assert.False(player.Find("Dust").gameObject.activeSelf);
		Assert.True(MusicControl.musicDown);
		Assert.False(MusicControl.musicUp);
		// Leaving clears onTrain but keeps the player parented to the train.
		Enter(train, "OnTriggerExit");
		Assert.False(player.GetComponent<Interactions>().onTrain);
		Assert.Same(GameObject.Find("Train Group").transform, player.parent);
	}

	[Fact]
	public void StationExitShowsTheSkyOnce () {
		Level("End", 8, () => {
			Rig.Make("Level");
			Rig.Make("Outside");
			Trigger<StationExitTrigger>("Station Exit");
		});
		// The flag is set first, so a change to Skybox can only come from the trigger.
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		Enter(Rig.Script<StationExitTrigger>("Station Exit"));
		Assert.Equal(CameraClearFlags.Skybox, Camera.main.clearFlags);
		Assert.Equal(2000f, Camera.main.farClipPlane);
		Assert.Null(GameObject.Find("Level"));
		Assert.NotNull(GameObject.Find("Outside"));
		// A second entry, made after Level has been destroyed, must not raise a script error.
		Enter(Rig.Script<StationExitTrigger>("Station Exit"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TeleportBackSendsThePlayerToWhereTheSceneStarted () {
		Level("Dungeon", 1, () => Trigger<TeleportBack>("Teleport Back"));
		// Moves the body away from the origin where Level placed it, so the teleport has a
		// distance to cover.
		Camera.main.transform.parent.position = new Vector3(4f, 1f, 7f);
		Rig.Make("Skeleton", null, typeof(BoxCollider));
		// A collider other than the player's must not set teleportBackTrigger.
		GameObject.Find("Teleport Back").SendMessage("OnTriggerEnter", GameObject.Find("Skeleton").GetComponent<Collider>());
		Assert.False(RandomScare.teleportBackTrigger);
		Enter(Rig.Script<TeleportBack>("Teleport Back"));
		// The teleport happens on the next frame and puts the body back at (0, 1, 0), the spot
		// Level set.
		Host.Frame();
		Assert.Equal(new Vector3(0f, 1f, 0f), Camera.main.transform.parent.position);
	}

	/// <summary>
	/// Builds the trap lamp for a level over a floor whose top is at y 0, since a 1-unit box is
	/// centred at -0.5. The player gets FPSWalkerEnhanced, the lamp hangs at z 2 under a ceiling at
	/// z 3, and myLayerMask 1 selects Unity's layer 0.
	/// </summary>
	static void HallwayLamp (string scene, int level) {
		Level(scene, level, () => {
			Rig.Floor(new Vector3(0f, -0.5f, 0f));
			Rig.Add<FPSWalkerEnhanced>(Camera.main.transform.parent.gameObject).walkSpeed = 1f;
			GameObject ceiling = Rig.Make("Ceiling", null, typeof(Renderer));
			ceiling.transform.position = new Vector3(0f, 1.8f, 3f);
			GameObject lamp = Rig.Make("Ceiling Lamp", ceiling.transform, typeof(Animator));
			lamp.transform.position = new Vector3(0f, 1.8f, 2f);
			Rig.Make("Pivot", lamp.transform).AddComponent<Animation>().AddClip("lamp-swing-fast", 10f);
			Rig.Make("Sparks", lamp.transform, typeof(ParticleSystem));
			lamp.AddComponent<AudioSource>().clip = new AudioClip("spark", 2f);
			HallwayLamp script = lamp.AddComponent<HallwayLamp>();
			script.trapLamp = true;
			script.myLayerMask = 1;
		});
	}

	[Fact]
	public void HallwayLampSwingsFastOnLevelSixAndSparksOnceTheSharedTimerIsDown () {
		// Level6Scare is cleared so that level 6 takes the fast-swing case.
		PlayerPrefs.SetInt("Level6Scare", 0);
		HallwayLamp("Main", 6);
		Animation swing = GameObject.Find("Ceiling Lamp").transform.Find("Pivot").GetComponent<Animation>();
		Assert.True(swing.IsPlaying("lamp-swing-fast"));
		Assert.InRange(swing["lamp-swing-fast"].speed, 1f, 1.2f);

		// The timer lives on the player's Interactions, so the test sets it after the second level
		// loads. Of its 30 seconds, a 20-second run leaves 10 and no sparks, and a further 20 take
		// it past zero.
		HallwayLamp("Dungeon", 3);
		Interactions interactions = Camera.main.transform.parent.GetComponent<Interactions>();
		interactions.sparkTimer = 30f;
		Host.Run(20f);
		Assert.False(GameObject.Find("Sparks").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(20f);
		Assert.True(GameObject.Find("Sparks").GetComponent<ParticleSystem>().isPlaying);
		Assert.Contains("spark", Host.sounds);
		Assert.True(HeartRate.heartShock);
		// Once the lamp has sparked, the timer is expected to have been reset; the test accepts
		// any value from 260 to 360.
		Assert.InRange(interactions.sparkTimer, 260f, 360f);
	}

	[Fact]
	public void FenceSteamBlowsEachTimeItsTimerIsDownAndMakesStepsMetal () {
		Level("Dungeon", 6, () => {
			GameObject fence = Rig.Make("Fence");
			fence.AddComponent<AudioSource>().clip = new AudioClip("hiss", 3f);
			Rig.Make("Steam", fence.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>().loop = false;
			Rig.Make("Fence Trigger", fence.transform, typeof(Renderer), typeof(BoxCollider), typeof(FenceSteam)).transform.position = new Vector3(0f, 1f, 2f);
		});
		GameObject trigger = GameObject.Find("Fence Trigger");
		Interactions interactions = Camera.main.transform.parent.GetComponent<Interactions>();
		// Entering sets onFenceSteam on the player's Interactions.
		Enter(trigger.GetComponent<FenceSteam>());
		Assert.True(interactions.onFenceSteam);
		// With 1 second left, a stay message does nothing; after 1.1 seconds the next stay blows
		// steam, plays the hiss and resets the timer to between 180 and 240.
		interactions.fenceSteamTimer = 1f;
		Enter(trigger.GetComponent<FenceSteam>(), "OnTriggerStay");
		Assert.False(GameObject.Find("Steam").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(1.1f);
		Enter(trigger.GetComponent<FenceSteam>(), "OnTriggerStay");
		Assert.True(GameObject.Find("Steam").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(GameObject.Find("Fence").GetComponent<AudioSource>().isPlaying);
		Assert.InRange(interactions.fenceSteamTimer, 180f, 240f);
		// 240 seconds outlast both the non-looping steam and the reset timer, so the steam has
		// stopped and the next stay blows it again.
		Host.Run(240f);
		Assert.False(GameObject.Find("Steam").GetComponent<ParticleSystem>().isPlaying);
		Enter(trigger.GetComponent<FenceSteam>(), "OnTriggerStay");
		Assert.True(GameObject.Find("Steam").GetComponent<ParticleSystem>().isPlaying);
		// Leaving the trigger clears the flag.
		Enter(trigger.GetComponent<FenceSteam>(), "OnTriggerExit");
		Assert.False(interactions.onFenceSteam);
	}

	/// <summary>
	/// Makes a vent with the Steam script at (x, 1.5, 2), checking layer 0, and returns its child
	/// Steam particles.
	/// </summary>
	static ParticleSystem Vent (string name, float x) {
		GameObject vent = Rig.Make(name, null, typeof(Renderer), typeof(Steam));
		vent.transform.position = new Vector3(x, 1.5f, 2f);
		vent.AddComponent<AudioSource>().clip = new AudioClip("steam", 3f);
		vent.GetComponent<Steam>().myLayerMask = 1;
		return Rig.Make("Steam", vent.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
	}

	[Fact]
	public void SteamVentsNearbyBurstInTurnAfterTwoMinutes () {
		// Under this seed the second vent's turn comes while the first one's burst holds it off.
		UnityEngine.Random.InitState(10);
		ParticleSystem one = null, two = null;
		Level("Dungeon", 1, () => {
			Rig.Floor(new Vector3(0f, -0.5f, 0f));
			Rig.Add<FPSWalkerEnhanced>(GameObject.Find("ThePlayer")).walkSpeed = 1f;
			one = Vent("Vent 1", 0.5f);
			two = Vent("Vent 2", -0.5f);
		});
		// The times add up as follows: nothing has burst by 119 seconds, vent one is bursting by
		// 134 and has set the shared RandomSteamBool, vent two is still idle at 137, and vent two
		// is bursting by 437.
		Host.Run(119f);
		Assert.False(one.isPlaying || two.isPlaying);
		Host.Run(15f);
		Assert.True(one.isPlaying && RandomSteamTimer.RandomSteamBool);
		Assert.Contains("steam", Host.sounds);
		Host.Run(3f);
		Assert.False(two.isPlaying);
		Host.Run(300f);
		Assert.True(two.isPlaying);
	}

	/// <summary>
	/// Three 1-second clips with distinct names, so a round can be checked by counting distinct
	/// names.
	/// </summary>
	static List<AudioClip> Clips (string name) {
		return new List<AudioClip> { new AudioClip(name + " 1", 1f), new AudioClip(name + " 2", 1f), new AudioClip(name + " 3", 1f) };
	}

	[Fact]
	public void CoughsPlayEachClipOnceARoundOnTheirLevels () {
		Level("Dungeon", 4, () => Rig.Make("Cougher", null, typeof(Coughing)).GetComponent<Coughing>().allSounds = Clips("cough"));
		// No cough comes in the first 19.9 seconds; by 360.1 seconds there are at least two
		// rounds, and each of the first two plays all three clips once.
		Host.Run(19.9f);
		Assert.DoesNotContain(Host.sounds, s => s.StartsWith("cough"));
		Host.Run(340.2f);
		List<string> coughs = Host.sounds.FindAll(s => s.StartsWith("cough"));
		Assert.InRange(coughs.Count, 6, 18);
		Assert.Equal(3, new HashSet<string>(coughs.GetRange(0, 3)).Count);
		Assert.Equal(3, new HashSet<string>(coughs.GetRange(3, 3)).Count);

		// Sounds from the first level stay in Host.sounds, so level 3 is checked against the count
		// taken after it loads: 61 seconds add no sound.
		Level("Dungeon", 3, () => Rig.Make("Cougher", null, typeof(Coughing)).GetComponent<Coughing>().allSounds = Clips("cough"));
		int before = Host.sounds.Count;
		Host.Run(61f);
		Assert.Equal(before, Host.sounds.Count);
	}

	[Fact]
	public void DustFallsOnTheEarlyLevelsOnly () {
		// On level 5 the dust falls by 180.1 seconds; by 540.1 seconds there are 3 to 9 falls, and
		// the first three use all three clips.
		Level("Dungeon", 5, () => Rig.Make("Dust Fall", null, typeof(ParticleSystem), typeof(Dust)).GetComponent<Dust>().allSounds = Clips("dust"));
		Host.Run(180.1f);
		Assert.True(GameObject.Find("Dust Fall").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(360f);
		List<string> falls = Host.sounds.FindAll(s => s.StartsWith("dust"));
		Assert.InRange(falls.Count, 3, 9);
		Assert.Equal(3, new HashSet<string>(falls.GetRange(0, 3)).Count);

		// On level 6, 181 seconds bring no dust fall.
		Level("Dungeon", 6, () => Rig.Make("Dust Fall", null, typeof(ParticleSystem), typeof(Dust)).GetComponent<Dust>().allSounds = Clips("dust"));
		Host.Run(181f);
		Assert.False(GameObject.Find("Dust Fall").GetComponent<ParticleSystem>().isPlaying);
	}
}
