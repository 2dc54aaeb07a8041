/*
 * Builds small scenes of doors, crushers, chests, drawers, pickups and item spawners, then drives
 * them through their scare and pickup methods to check state, sounds and queued thoughts. The
 * static helpers assemble each object's child hierarchy before the script is added, because the
 * assertions look children up by name, such as Dial01, Lid or Point light. Each test builds its
 * scene with Level, passing scene name, level number and a setup callback, and can call Level
 * again to rebuild for a new case. PlayerPrefs scare flags and Inventory counters are set before
 * or between these calls to choose which branch the scripts take.
 */
using UnityEngine;
using Xunit;

// Doors, chests, drawers, picking up items and the item spawner.
public class ItemTests : SceneTest {

	/// <summary>
	/// Builds a door under a Pivot object that carries the wood-door-open clip, with two dial
	/// children. With the defaults, MakeDoor(313) gives a locked "Wood Door" for room 313, and the
	/// level logic decides whether it stays locked.
	/// </summary>
	static Door MakeDoor (int room, string name = "Wood Door", bool locked = true) {
		GameObject pivot = Rig.Make("Pivot");
		pivot.AddComponent<Animation>().AddClip("wood-door-open", 1f);
		GameObject go = Rig.Make(name, pivot.transform, typeof(AudioSource), typeof(Animation), typeof(ParticleSystem), typeof(MeshCollider));
		Rig.Make("Dial01", go.transform);
		Rig.Make("Dial02", go.transform);
		Door door = Rig.Add<Door>(go);
		door.roomNumber = room;
		door.locked = locked;
		return door;
	}

	/// <summary>
	/// On Main level 2, room 313 is expected to start unlocked with Dial01 hidden, while 312 stays
	/// locked. Opening 313 fires the girl-run trigger, plays the beachball clip and turns off the
	/// door's collider. The locked door must queue exactly one thought, drawn from the listed
	/// lines.
	/// </summary>
	[Fact]
	public void Room313OpensForItsScareAndOtherRoomsAreLocked () {
		Door door = null, other = null;
		Level("Main", 2, () => {
			door = MakeDoor(313);
			other = MakeDoor(312);
			Rig.Make("GirlRun Trigger", null, typeof(GirlRun));
			Rig.Make("Room 313 Audio").AddComponent<AudioSource>().clip = new AudioClip("laugh", 3f);
			Rig.Make("Beachball", null, typeof(Animation));
		});
		Assert.False(door.locked);
		Assert.True(other.locked);
		Assert.False(door.transform.Find("Dial01").gameObject.activeSelf);
		door.WoodDoorOpen();
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
		Assert.True(Rig.Script<GirlRun>("GirlRun Trigger").girlRunTrigger);
		Assert.False(door.GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("Beachball").GetComponent<Animation>().IsPlaying("beachball"));
		other.WoodDoorLocked();
		Assert.True(other.showLockedNumber);
		Assert.Contains("lockedDoorSound", Host.sounds);
		string[] lines = { "You don't have the key to Room 312", "Room 312 is locked...", "I can't enter right now", "I need the key", "That's not my room", "I shouldn't disturb them", "I better not", "312 is not my room" };
		Assert.Contains(Assert.Single(Thoughts), lines);
	}

	/// <summary>
	/// Pins the lock table by level. Main level 3 gives 313 and 311 locked and 304 and 306
	/// unlocked, with 306 already open and its opening clip not playing. Level 5 with Level4Scare
	/// set and Level5Scare cleared gives 306 opening with its collider off. Level 4 deletes the
	/// Room 311 object, and Dungeon level 2 with Level2Scare cleared keeps 313 locked.
	/// </summary>
	[Fact]
	public void DoorsUnlockByLevelAndScareFlag () {
		Door[] doors = null;
		Level("Main", 3, () => doors = new[] { MakeDoor(313), MakeDoor(304), MakeDoor(306), MakeDoor(311) });
		Assert.Equal(new[] { true, false, false, true }, System.Array.ConvertAll(doors, d => d.locked));
		Assert.True(doors[2].open);
		Assert.False(doors[2].transform.parent.GetComponent<Animation>().IsPlaying("wood-door-open"));

		// The scare flags are written before Level builds the scene, so their values are in place
		// when the doors are created.
		PlayerPrefs.SetInt("Level4Scare", 1);
		PlayerPrefs.SetInt("Level5Scare", 0);
		Level("Main", 5, () => doors = new[] { MakeDoor(306), MakeDoor(311) });
		Assert.False(doors[0].locked);
		Assert.True(doors[0].transform.parent.GetComponent<Animation>().IsPlaying("wood-door-open"));
		Assert.False(doors[0].GetComponent<MeshCollider>().enabled);
		Assert.True(doors[1].locked);

		Level("Main", 4, () => { Rig.Make("Room 311"); doors = new[] { MakeDoor(311) }; });
		Assert.True(doors[0].locked);
		Assert.Null(GameObject.Find("Room 311"));

		PlayerPrefs.SetInt("Level2Scare", 0);
		Level("Dungeon", 2, () => doors = new[] { MakeDoor(313) });
		Assert.True(doors[0].locked);
	}

	/// <summary>
	/// Room 0 with Mary blocked gives the stuck-door thoughts rather than the room-number ones. The
	/// scare methods are then called in turn, each checked by its effect: spikes leave health at
	/// 90, a shake of 0.5 and a heart shock. Bashing the door open unblocks Mary.
	/// </summary>
	[Fact]
	public void DoorScaresAndBashingOpen () {
		Door door = null;
		Level("Main", 1, () => {
			door = MakeDoor(0);
			Rig.Make("Dust", door.transform.parent, typeof(ParticleSystem));
			Rig.Make("Mary", null, typeof(MaryAI)).GetComponent<MaryAI>().blocked = true;
			Rig.Make("Room 304 Audio").AddComponent<AudioSource>().clip = new AudioClip("whisper", 3f);
			Rig.Make("LightsOff Trigger", null, typeof(LightsOff));
		});
		door.WoodDoorLocked();
		Assert.Contains(Assert.Single(Thoughts), new[] { "I think the door is stuck...", "Something is blocking the door on the other side...", "I can't move it...", "The door handle won't move..." });
		door.DoorSpikes();
		Assert.Equal(90, Rig.Health.health);
		Assert.Equal(0.5f, Camera.main.GetComponent<Shake>().shake);
		Assert.True(HeartRate.heartShock);
		door.DoorScream();
		// The scream plays the Dust placed under the door's pivot, while the bang below checks a
		// Dust under the camera's parent instead.
		Assert.True(door.transform.parent.Find("Dust").GetComponent<ParticleSystem>().isPlaying);
		door.DoorBang();
		Assert.True(Camera.main.transform.parent.Find("Dust").GetComponent<ParticleSystem>().isPlaying);
		door.WoodDoorOpenWhisper();
		Assert.True(Rig.Script<LightsOff>("LightsOff Trigger").lightsOffTrigger);
		Assert.True(GameObject.Find("Room 304 Audio").GetComponent<AudioSource>().isPlaying);
		door.DoorBashOpen();
		Assert.True(door.open && door.unlocked);
		Assert.False(Rig.Script<MaryAI>("Mary").blocked);
		// The metal open and close clips are checked on the door object itself, not on its pivot.
		door.DoorOpen();
		Assert.True(door.GetComponent<Animation>().IsPlaying("metal-door-open"));
		door.DoorClose();
		Assert.True(door.GetComponent<Animation>().IsPlaying("metal-door-close"));
		Assert.Contains("closeDoorSound", Host.sounds);
	}

	/// <summary>
	/// With DoorKnockScare01 already set, building the knock script is expected to stop a looping
	/// scratching sound that was playing before it started.
	/// </summary>
	[Fact]
	public void BangingStopsScratchingOnceItsScareIsDone () {
		PlayerPrefs.SetInt("DoorKnockScare01", 1);
		Level("Main", 1, () => {
			Transform door = Rig.Make("Banging Door").transform;
			AudioSource scratching = Rig.Make("Scratching", door).AddComponent<AudioSource>();
			scratching.clip = new AudioClip("scratching", 5f);
			scratching.loop = true;
			scratching.Play();
			Rig.Make("Knock", door, typeof(DoorBanging));
		});
		Assert.False(GameObject.Find("Scratching").GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// Builds hall, Blades and Crusher in that nesting, so the crusher can find its hall by name,
	/// and places the crusher distance units along z.
	/// </summary>
	static GameObject Crusher (string hall, float distance) {
		Transform blades = Rig.Make("Blades", Rig.Make(hall).transform).transform;
		GameObject crusher = Rig.Make("Crusher", blades, typeof(DoorCrusher));
		crusher.AddComponent<AudioSource>().clip = new AudioClip("crush", 1f);
		crusher.transform.position = new Vector3(0f, 1f, distance);
		return crusher;
	}

	/// <summary>
	/// The z values straddle the thresholds in the test name: at 1.5 the crush shakes by 0.2 and an
	/// attack does not kill, while at 0.4 it does. In a HellsHallway at 0.3, the crush sends the
	/// player back through RandomScare instead of killing.
	/// </summary>
	[Fact]
	public void CrusherShakesWithinTwoAndKillsWithinHalf () {
		Level("Dungeon", 3, () => Crusher("Hallway", 1.5f));
		GameObject crusher = GameObject.Find("Crusher");
		crusher.SendMessage("doorCrush");
		Assert.Equal(0.2f, Camera.main.GetComponent<Shake>().shake);
		Assert.True(crusher.GetComponent<AudioSource>().isPlaying);
		crusher.SendMessage("doorAttack");
		Assert.False(Rig.Health.dead);
		crusher.transform.position = new Vector3(0f, 1f, 0.4f);
		// A frame runs between moving the crusher and the second attack, so the attack happens
		// after the scene has updated.
		Host.Frame();
		crusher.SendMessage("doorAttack");
		Assert.True(Rig.Health.dead);

		Level("Dungeon", 3, () => Crusher("HellsHallway", 0.3f));
		GameObject.Find("Crusher").SendMessage("doorCrush");
		Assert.False(Rig.Health.dead);
		Assert.True(RandomScare.teleportBackTrigger);
	}

	/// <summary>
	/// mimicOption below zero means no mimic. For example, MakeChest(false, 2) gives mimic true
	/// with option 2, and MakeChest(true) gives mimic false with option -1. The Knocking/Echo and
	/// Girl Scare/Girl children are what the scare methods act on, and the Girl animator starts
	/// frozen at speed 0.
	/// </summary>
	static Chest MakeChest (bool artifact, int mimicOption = -1) {
		GameObject go = Rig.Make("Chest", null, typeof(BoxCollider), typeof(ParticleSystem), typeof(Animation));
		foreach (string child in new[] { "Dial01", "Dial02", "Dust", "Lid", "SpikeChest" }) Rig.Make(child, go.transform);
		AudioSource knocking = Rig.Make("Knocking", go.transform).AddComponent<AudioSource>();
		Rig.Make("Echo", knocking.transform).AddComponent<AudioSource>();
		Rig.Make("Girl", Rig.Make("Girl Scare", go.transform).transform).AddComponent<Animator>().speed = 0f;
		Chest chest = Rig.Add<Chest>(go);
		chest.artifactChest = artifact;
		chest.mimic = mimicOption >= 0;
		chest.mimicOption = mimicOption;
		return chest;
	}

	/// <summary>
	/// The item's light starts disabled so a test can see it switch on when its container opens.
	/// </summary>
	static void ArtifactItem (Transform parent) {
		GameObject item = Rig.Make("Artifact Item", parent);
		Rig.Make("Point light", Rig.Make("Mesh", item.transform).transform, typeof(Light)).GetComponent<Light>().enabled = false;
	}

	/// <summary>
	/// An artifact chest is expected to hide Dial02 at start. Unlocking and then opening it
	/// disables its collider and lights the artifact. Spawning the ghost creates a "Ghost
	/// Lady(Clone)", the name Unity gives an instantiated copy, and queues exactly the two listed
	/// thoughts in order.
	/// </summary>
	[Fact]
	public void ChestOpensOnItsArtifactAndReleasesTheGhost () {
		GameObject ghost = Host.Prefab("Ghost Lady");
		Level("Dungeon", 3, () => {
			ArtifactItem(MakeChest(true).transform);
			Rig.Make("Spawner", null, typeof(Spawner)).GetComponent<Spawner>().ghostPrefab = ghost;
		});
		GameObject chest = GameObject.Find("Chest");
		Assert.False(chest.transform.Find("Dial02").gameObject.activeSelf);
		chest.SendMessage("ChestUnlocked");
		chest.SendMessage("ChestOpen");
		Assert.False(chest.GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("Artifact Item").transform.Find("Mesh").Find("Point light").GetComponent<Light>().enabled);
		Assert.Contains("openChestSound", Host.sounds);
		chest.SendMessage("SpawnGhostChest");
		Assert.NotNull(GameObject.Find("Ghost Lady(Clone)"));
		Assert.Equal(new[] { "WHAT HAVE I RELEASED?!", "I NEED TO GET OUT OF HERE!" }, Thoughts);
	}

	/// <summary>
	/// Mimic option 2 runs the full scare chain. Unlocking stops the knocking, the scare starts the
	/// girl animation and sets the camera fade to 1, hiding the girl leaves health at 10, the spike
	/// kills, and the shock hide swaps the lid for dust. Each later Level call builds a fresh chest
	/// to check a single other option: 4 hides SpikeChest on open, and 0 plays chestScareSound2.
	/// </summary>
	[Fact]
	public void ChestScaresHurtShakeAndHide () {
		Level("Dungeon", 4, () => MakeChest(false, 2));
		Chest chest = Rig.Script<Chest>("Chest");
		AudioSource knocking = chest.transform.Find("Knocking").GetComponent<AudioSource>();
		knocking.clip = new AudioClip("knock", 5f);
		knocking.Play();
		chest.ChestUnlocked();
		Assert.False(knocking.isPlaying);
		chest.ChestScare();
		Assert.Equal(1f, chest.transform.Find("Girl Scare").Find("Girl").GetComponent<Animator>().speed);
		Assert.Equal(1f, GameObject.Find("CameraFade").GetComponent<CameraFade>().alpha);
		chest.GirlHide();
		Assert.Equal(10, Rig.Health.health);
		chest.SpikeChest();
		Assert.True(Rig.Health.dead);
		Assert.True(chest.GetComponent<Animation>().IsPlaying("chest-spike"));
		chest.ShockHideChest();
		Assert.False(chest.GetComponent<Collider>().enabled);
		Assert.True(chest.transform.Find("Dust").gameObject.activeSelf);
		Assert.False(chest.transform.Find("Lid").gameObject.activeSelf);

		Level("Dungeon", 4, () => MakeChest(false, 4));
		Rig.Script<Chest>("Chest").ChestOpen();
		Assert.False(GameObject.Find("Chest").transform.Find("SpikeChest").gameObject.activeSelf);
		Level("Dungeon", 4, () => MakeChest(false, 0));
		Rig.Script<Chest>("Chest").ChestOpen();
		Assert.Contains("chestScareSound2", Host.sounds);
	}

	/// <summary>
	/// The artifact light depends on Inventory.artifact at the moment a drawer opens. With 1 held,
	/// opening drawer 2 leaves it dark, and with 0 held, opening drawer 1 lights it. The filtered
	/// sound list then expects on, on, off for two opens and one close.
	/// </summary>
	[Fact]
	public void DrawersToggleAndLightTheArtifactWhileNoneIsHeld () {
		Level("Dungeon", 1, () => {
			GameObject cabinet = Rig.Make("Cabinet", null, typeof(Animation));
			Rig.Add<Draw>(cabinet).artifactChest = true;
			ArtifactItem(cabinet.transform);
		});
		Draw draw = Rig.Script<Draw>("Cabinet");
		Light light = GameObject.Find("Artifact Item").transform.Find("Mesh").Find("Point light").GetComponent<Light>();
		Inventory.artifact = 1;
		draw.draw2Toggle();
		Assert.True(draw.draw2Open);
		Assert.False(light.enabled);
		Inventory.artifact = 0;
		draw.draw1Toggle();
		Assert.True(draw.GetComponent<Animation>().IsPlaying("draw1-open"));
		Assert.True(light.enabled);
		draw.draw1Toggle();
		Assert.False(draw.draw1Open);
		Assert.True(draw.GetComponent<Animation>().IsPlaying("draw1-close"));
		Assert.Equal(new[] { "onSound", "onSound", "offSound" }, Host.sounds.FindAll(s => s == "onSound" || s == "offSound"));
	}

	// An item in a slot of a room, or of the named container, in front of the camera.
	static ItemPickup Item (string name, float distance, string container = "Room") {
		// The item sits under DynamicMap/container/Slot, and its Mesh renderer starts disabled so
		// a test can check when it is revealed. A negative distance puts the item behind the
		// camera.
		Transform room = Rig.Make(container, Rig.Make("DynamicMap").transform).transform;
		GameObject item = Rig.Make(name, Rig.Make("Slot", room).transform, typeof(BoxCollider));
		Rig.Make("Mesh", item.transform, typeof(Renderer)).GetComponent<Renderer>().enabled = false;
		Rig.Make("Point light", item.transform.Find("Mesh"), typeof(Light));
		item.transform.position = new Vector3(0f, 1.5f, distance);
		return Rig.Add<ItemPickup>(item);
	}

	/// <summary>
	/// A candle one unit away is expected to be revealed within 0.1 s and collected within 2 s. The
	/// candle count, the saved total and the pickup sound each go up exactly once.
	/// </summary>
	[Fact]
	public void CandleInReachFliesInAndCountsOnce () {
		Level("Dungeon", 1, () => Item("Candle Item", 1f));
		Host.Run(0.1f);
		Assert.True(GameObject.Find("Mesh").GetComponent<Renderer>().enabled);
		Host.Run(2f);
		Assert.Null(GameObject.Find("Candle Item"));
		Assert.Equal(1, Inventory.candles);
		Assert.Equal(1, PlayerPrefs.GetInt("totalCandlesFound"));
		Assert.Equal("Press TOP-LEFT to Use Candle", Goal);
		Assert.Single(Host.sounds.FindAll(s => s == "pickupSound"));
	}

	/// <summary>
	/// The item's parent's parent is the container, here "Chest", which receives the Chest script.
	/// The artifact is not collected while that chest is closed. After open is set it is collected,
	/// and Mary's spawn timer lands between 90 and 92.
	/// </summary>
	[Fact]
	public void ArtifactInAnOpenChestCutsMarysWaitFromLevelTwo () {
		Level("Dungeon", 2, () => {
			Transform chest = Item("Artifact Item", 1f, "Chest").transform.parent.parent;
			Rig.Make("Dial01", chest);
			Rig.Make("Dial02", chest);
			Rig.Add<Chest>(chest.gameObject);
			Rig.Make("Spawner", null, typeof(Spawner)).GetComponent<Spawner>().maryPrefab = Host.Prefab("Mary");
		});
		Spawner spawner = Rig.Script<Spawner>("Spawner");
		Host.Run(2f);
		Assert.Equal(0, Inventory.artifact);
		GameObject.Find("Chest").GetComponent<Chest>().open = true;
		Host.Run(2f);
		Assert.Equal(1, Inventory.artifact);
		Assert.InRange(spawner.marySpawnTimer, 90f, 92f);
	}

	/// <summary>
	/// With six candles already held, the candle stays in the scene, the count stays at 6 and a
	/// warning thought is shown. After a further 7 s both the current thought and the queue are
	/// empty.
	/// </summary>
	[Fact]
	public void SixCandlesAreTheLimit () {
		Inventory.candles = 6;
		Level("Dungeon", 1, () => Item("Candle Item", 1f));
		Host.Run(2f);
		Assert.NotNull(GameObject.Find("Candle Item"));
		Assert.Equal(6, Inventory.candles);
		Assert.Equal("I can only carry 6 candles", Thought);
		Host.Run(7f);
		Assert.Empty(Thoughts);
		Assert.Equal("", Thought);
	}

	/// <summary>
	/// One item 25 units ahead and one behind the camera both stay hidden and uncollected. Setting
	/// pickupTrigger on the far candle then pulls it in within 5 s.
	/// </summary>
	[Fact]
	public void FarOrUnseenItemsStayHiddenUntilPulledIn () {
		Level("Dungeon", 1, () => {
			Item("Candle Item", 25f);
			Item("Artifact Item", -1f);
		});
		Host.Run(1f);
		Assert.False(GameObject.Find("Candle Item").transform.Find("Mesh").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("Artifact Item").transform.Find("Mesh").GetComponent<Renderer>().enabled);
		Assert.Equal(0, Inventory.artifact);
		GameObject.Find("Candle Item").GetComponent<ItemPickup>().pickupTrigger = true;
		Host.Run(5f);
		Assert.Null(GameObject.Find("Candle Item"));
		Assert.Equal(1, Inventory.candles);
	}

	/// <summary>
	/// On level 9 the gold skull, although placed just behind the camera, is collected at once and
	/// raises the count to 3, while the far skull stays. By 15.1 s the far skull's light and
	/// material are red. It disappears 2.5 s later without changing the count.
	/// </summary>
	[Fact]
	public void SkullsCountAndBlinkRedBeforeTheyVanish () {
		Level("Dungeon", 9, () => {
			Item("SkullHellmode", 25f);
			ItemPickup gold = Item("SkullGoldHellmode", -0.8f);
			Rig.Make("02", gold.transform.Find("Mesh"), typeof(Renderer));
			Rig.Make("03", gold.transform.Find("Mesh"), typeof(Renderer));
		});
		Host.Run(1f);
		Assert.Equal(3, Inventory.skulls);
		Assert.Null(GameObject.Find("SkullGoldHellmode"));
		Transform skull = GameObject.Find("SkullHellmode").transform;
		Host.Run(14.1f);
		Assert.Equal(Color.red, skull.Find("Mesh").Find("Point light").GetComponent<Light>().color);
		Assert.Equal(Color.red, skull.Find("Mesh").GetComponent<Renderer>().material.color);
		Host.Run(2.5f);
		Assert.Null(GameObject.Find("SkullHellmode"));
		Assert.Equal(3, Inventory.skulls);
	}

	/// <summary>
	/// The older pickup script is expected to collect a note 0.9 units ahead within 2 s, count it
	/// and set the goal text to its number.
	/// </summary>
	[Fact]
	public void OldPickupCountsTheNoteAndSaysSo () {
		Level("Dungeon", 1, () => {
			GameObject note = Rig.Make("Note Item", Rig.Make("Slot", Rig.Make("Room").transform).transform);
			Rig.Make("Mesh", note.transform, typeof(Renderer));
			note.transform.position = new Vector3(0f, 1.6f, 0.9f);
			Rig.Add<OLDItemPickup>(note);
		});
		Host.Run(2f);
		Assert.Null(GameObject.Find("Note Item"));
		Assert.Equal(1, Inventory.notes);
		Assert.Equal("NOTE 1 FOUND", Goal);
	}

	/// <summary>
	/// The container's name decides where the spawner sits, which the spawner tests use to pick the
	/// chest or room path. Each list holds one prefab, so whichever entry is rolled is known.
	/// </summary>
	static Transform Spawner (string container, string item, string loot) {
		Transform slot = Rig.Make("Item Spawner", Rig.Make(container).transform).transform;
		ItemSpawner spawner = slot.gameObject.AddComponent<ItemSpawner>();
		spawner.itemList = new[] { Host.Prefab(item) };
		spawner.lootList = new[] { Host.Prefab(loot) };
		return slot;
	}

	/// <summary>
	/// In a chest the loot prefab is spawned under the slot as "Candle Item" instead of as a clone
	/// name, with a yaw between 180 and 330 degrees.
	/// </summary>
	[Fact]
	public void SpawnerPutsLootInChestsAndRenamesIt () {
		Transform slot = null;
		Level("Dungeon", 1, () => slot = Spawner("Chest", "Lantern", "Candle"));
		Host.Frame();
		Transform spawned = slot.Find("Candle Item");
		Assert.NotNull(spawned);
		Assert.InRange(spawned.eulerAngles.y, 180f, 330f);
	}

	/// <summary>
	/// In a room on level 1 the Paper loot appears as "Note Item". On level 9 the loot bag stays as
	/// a clone laid over 90 degrees on z, and no note is spawned.
	/// </summary>
	[Fact]
	public void SpawnerOutsideChestsRollsLootExceptOnTheChallengeLevel () {
		Transform slot = null;
		Level("Dungeon", 1, () => slot = Spawner("Room", "LootBag", "Paper"));
		Host.Frame();
		Assert.NotNull(slot.Find("Note Item"));

		Level("Dungeon", 9, () => slot = Spawner("Room", "LootBag", "Paper"));
		Host.Frame();
		Transform bag = slot.Find("LootBag(Clone)");
		Assert.Equal(90f, bag.eulerAngles.z, 3);
		Assert.Null(slot.Find("Note Item"));
	}
}
