/*
 * Places one enemy in front of or behind the player body in a Dungeon level and steps the host,
 * checking each enemy script's action number, AIPath speed, animator flags, sounds and the
 * player's Health. Enemy gives every enemy the same animator, moaning audio, small controller and
 * an AIPath aimed at ThePlayer. The generic Level runs a caller's build step before adding the
 * script T, so the parts that T looks for already exist. Candle and Flash reach the light sources
 * under the main camera that the tests switch on and off.
 */
using UnityEngine;
using Xunit;

// The ghost lady, the girl, the skeleton and the shadow corpse, each on AIPath.
public class EnemyTests : SceneTest {

	// An enemy at this offset from the player body, which faces +z; its AIPath makes for the player.
	static GameObject Enemy (string name, Vector3 at, params System.Type[] parts) {
		GameObject enemy = Rig.Make(name, null, parts);
		enemy.transform.position = at;
		enemy.AddComponent<Animator>();
		enemy.AddComponent<AudioSource>().clip = new AudioClip("moan", 3f);
		enemy.AddComponent<CharacterController>().radius = 0.2f;
		enemy.AddComponent<AIPath>().target = GameObject.Find("ThePlayer").transform;
		return enemy;
	}

	static T Level<T> (int level, string name, Vector3 at, System.Action<GameObject> build, params System.Type[] parts) where T : Component {
		// The script is captured inside the scene build and returned after Level returns, so
		// callers get the instance the scene holds.
		T script = null;
		Level("Dungeon", level, () => {
			GameObject enemy = Enemy(name, at, parts);
			build(enemy);
			script = Rig.Add<T>(enemy);
		});
		return script;
	}

	static Candle Candle { get { return Camera.main.transform.Find("Candle").GetComponent<Candle>(); } }

	[Fact]
	public void GhostLadyWakesClosesInAndHurtsUntilTheCandleIsLit () {
		GhostLady ghost = Level<GhostLady>(1, "Ghost Lady", new Vector3(0f, 1f, 2.5f), g => { }, typeof(SkinnedMeshRenderer));
		// At 2.5 away the ghost lady sleeps. A lit candle hides her mesh and mutes her sound.
		Host.Run(1f);
		Assert.Equal(0, ghost.ghostLadyAction);
		Assert.False(ghost.GetComponent<AIPath>().canMove);
		Candle.candleLight = true;
		Host.Frame();
		Assert.False(ghost.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.True(ghost.GetComponent<AudioSource>().mute);
		Candle.candleLight = false;
		// At 1.9 with the candle out she starts closing in at a slow speed between 0.1 and 0.3.
		ghost.transform.position = new Vector3(0f, 1f, 1.9f);
		Host.Run(0.04f);
		Assert.Equal(1, ghost.ghostLadyAction);
		Assert.True(ghost.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.InRange(ghost.GetComponent<AIPath>().speed, 0.1f, 0.3f);
		ghost.transform.position = new Vector3(0f, 1f, 0.9f);
		// At 0.9 she attacks and turns off her collider, but deals no damage until the animator's
		// Hit value is raised.
		Host.Frame();
		Assert.Equal(3, ghost.ghostLadyAction);
		Assert.True(ghost.GetComponent<Animator>().GetBool("Attack"));
		Assert.False(ghost.GetComponent<Collider>().enabled);
		Assert.Equal(100, Rig.Health.health);
		// Hit at 1 costs 25 health. It is reset to 0 so the next 10-point loss comes only from
		// standing at 0.4.
		ghost.GetComponent<Animator>().SetFloat("Hit", 1f);
		Host.Frame();
		Assert.Equal(75, Rig.Health.health);
		ghost.GetComponent<Animator>().SetFloat("Hit", 0f);
		ghost.transform.position = new Vector3(0f, 1f, 0.4f);
		ghost.GetComponent<AIPath>().canMove = false;
		Host.Frame();
		Assert.Equal(65, Rig.Health.health);
		// Lighting the candle during the attack moves her to action 4 at speed 3 and stops the
		// damage.
		Candle.candleLight = true;
		Host.Frame();
		Assert.Equal(4, ghost.ghostLadyAction);
		Assert.Equal(3f, ghost.GetComponent<AIPath>().speed);
		Assert.Equal(65, Rig.Health.health);
	}

	[Fact]
	public void GhostLadyVanishesUnseenFarAway () {
		GhostLady ghost = Level<GhostLady>(1, "Ghost Lady", new Vector3(0f, 1f, 1.5f), g => { }, typeof(SkinnedMeshRenderer));
		Host.Frame();
		Assert.Equal(1, ghost.ghostLadyAction);
		ghost.transform.position = new Vector3(0f, 1f, 21f);
		Host.Frame();
		Assert.True(ghost.gameObject.activeSelf);
		// 21 in front she stays; 21 behind the body she goes inactive.
		ghost.transform.position = new Vector3(0f, 1f, -21f);
		Host.Frame();
		Assert.False(ghost.gameObject.activeSelf);
	}

	static void GirlParts (GameObject girl) {
		// The Border child carries the renderer and collider the girl script looks at; the Girl
		// Light starts off so the test can see her turn it on.
		Host.Inspect(Rig.Make("Border", girl.transform, typeof(Renderer), typeof(BoxCollider)).GetComponent<Renderer>());
		Rig.Make("Girl Light", null, typeof(Light)).GetComponent<Light>().enabled = false;
	}

	static GirlAI Girl (float distance) {
		GirlAI girl = Level<GirlAI>(1, "Girl", new Vector3(0f, 1f, distance), GirlParts, typeof(SkinnedMeshRenderer));
		girl.myLayerMask = 1;
		return girl;
	}

	[Fact]
	public void GirlSeenCloseShocksThenVanishes () {
		// At 2.5 in action 1 she lights up and shows herself. 0.54 s later she has gone with a
		// shock and a heart shock, doing no damage.
		GirlAI girl = Girl(2.5f);
		girl.girlAction = 1;
		Host.Frame();
		Assert.True(GameObject.Find("Girl Light").GetComponent<Light>().enabled);
		Assert.True(girl.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.Contains("shock2Sound", Host.sounds);
		Host.Run(0.54f);
		Assert.False(girl.gameObject.activeSelf);
		Assert.Contains("shock1Sound", Host.sounds);
		Assert.True(HeartRate.heartShock);
		Assert.False(GameObject.Find("Girl Light").GetComponent<Light>().enabled);
		Assert.Equal(100, Rig.Health.health);
	}

	[Fact]
	public void GirlHitsWhileAttackingResetsOnSpikesAndHidesAfterTwoMinutesAway () {
		GirlAI girl = Girl(4f);
		ControllerColliderHit hit = new ControllerColliderHit();
		hit.collider = GameObject.Find("ThePlayer").GetComponent<Collider>();
		girl.girlAction = 3;
		// Attacking runs at speed 4. Touching the player costs 10 health and removes her, and
		// touching Spikes removes her with no damage.
		Host.Frame();
		Assert.Equal(4f, girl.GetComponent<AIPath>().speed);
		girl.gameObject.SendMessage("OnControllerColliderHit", hit);
		Assert.Equal(90, Rig.Health.health);
		Assert.False(girl.gameObject.activeSelf);

		girl = Girl(4f);
		hit.collider = Rig.Make("Spikes", null, typeof(BoxCollider)).GetComponent<Collider>();
		girl.gameObject.SendMessage("OnControllerColliderHit", hit);
		Assert.False(girl.gameObject.activeSelf);
		Assert.Equal(100, Rig.Health.health);

		girl = Girl(16f);
		girl.girlAction = 0;
		// Idle at 16 away she is still there after 119 s and gone by 120.1 s.
		Host.Run(119f);
		Assert.True(girl.gameObject.activeSelf);
		Host.Run(1.1f);
		Assert.False(girl.gameObject.activeSelf);
	}

	static SkeletonAI Skeleton (int level, float distance, bool dummy) {
		SkeletonAI skeleton = Level<SkeletonAI>(level, "Skeleton", new Vector3(0f, 1f, distance), s => {
			// The sub02 renderer sits 0.7 up inside the model. The Border is on layer 8 with a
			// Query that the waking test expects completed.
			Rig.Make("sub02", Rig.Make("model", s.transform).transform, typeof(Renderer)).transform.localPosition = new Vector3(0f, 0.7f, 0f);
			Rig.Make("Border", s.transform, typeof(BoxCollider), typeof(Query)).layer = 8;
			Rig.Floor(new Vector3(0f, -0.5f, 0f));
			Rig.Add<FPSWalkerEnhanced>(GameObject.Find("ThePlayer"));
		});
		skeleton.myLayerMask = 1;
		skeleton.dummySkeleton = dummy;
		skeleton.awake = false;
		// A dummy skeleton gets no working AIPath, and no skeleton may move until its script
		// allows it.
		skeleton.GetComponent<AIPath>().enabled = !dummy;
		skeleton.GetComponent<AIPath>().canMove = false;
		return skeleton;
	}

	static Light Flash { get { return Camera.main.transform.Find("Flash").GetComponent<Light>(); } }

	[Fact]
	public void SkeletonWakesUnderTheFlashlightAndItsCloseBlowKills () {
		SkeletonAI skeleton = Skeleton(1, 4f, false);
		Host.Run(0.1f);
		Assert.False(skeleton.awake);
		// A flashlight intensity of 6 wakes the skeleton within one frame; it then moves toward
		// the player.
		Flash.intensity = 6f;
		Host.Frame();
		Assert.True(skeleton.awake);
		Assert.Equal(1, skeleton.skeletonAction);
		Assert.True(skeleton.transform.Find("Border").GetComponent<Query>().queryComplete);
		Assert.True(skeleton.GetComponent<Collider>().enabled);
		Host.Run(0.1f);
		Assert.True(skeleton.transform.position.z < 4f);
		// At 0.9 the skeleton takes the player's walker away, and the player dies between 0.7 and
		// 0.9 s later.
		skeleton.transform.position = new Vector3(0f, 1f, 0.9f);
		Host.Frame();
		Assert.Equal(8, skeleton.skeletonAction);
		Assert.False(GameObject.Find("ThePlayer").GetComponent<FPSWalkerEnhanced>().enabled);
		Host.Run(0.7f);
		Assert.False(Rig.Health.dead);
		Host.Run(0.2f);
		Assert.True(Rig.Health.dead);
	}

	[Fact]
	public void AwakeSkeletonComesFromBehindAndStrikesOnceAMinute () {
		SkeletonAI skeleton = Skeleton(2, -3f, false);
		skeleton.awake = true;
		Host.Frame();
		Assert.True(skeleton.angleMatchMove);
		Assert.Equal(1, skeleton.skeletonAction);
		Host.Frame();
		Assert.Equal(1, skeleton.skeletonAction);
		skeleton.GetComponent<AIPath>().canMove = false;
		// Placed 1.1 in front and turned to face the player, the skeleton takes 50 health and
		// causes a heart shock within 0.04 s, with no second blow in the next second.
		skeleton.transform.position = new Vector3(0f, 1f, 1.1f);
		skeleton.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		Host.Run(0.04f);
		Assert.Equal(50, Rig.Health.health);
		Assert.True(HeartRate.heartShock);
		Host.Run(1f);
		Assert.Equal(50, Rig.Health.health);
	}

	[Fact]
	public void DummySkeletonFallsWhenSeenUpCloseThenTheFallsWait () {
		SkeletonAI skeleton = Skeleton(1, 0.9f, true);
		Host.Run(2f);
		Assert.Equal(6, skeleton.skeletonAction);
		Animator anim = skeleton.GetComponent<Animator>();
		Assert.True(anim.GetBool("Fall01") || anim.GetBool("Fall02"));
		Assert.False(skeleton.GetComponent<CharacterController>().enabled);
		Assert.Single(Host.sounds.FindAll(s => s == "shock1Sound"));
		// A fall sets the shared skeletonFallTimer to between 235 and 360.
		Assert.InRange(Rig.Health.GetComponent<Interactions>().skeletonFallTimer, 235f, 360f);

		skeleton = Skeleton(1, 0.9f, true);
		// With that timer still at 100, the next dummy does not fall.
		Rig.Health.GetComponent<Interactions>().skeletonFallTimer = 100f;
		Host.Run(2f);
		Assert.NotEqual(6, skeleton.skeletonAction);
	}

	static ShadowCorpse Corpse (float distance) {
		return Level<ShadowCorpse>(1, "Shadow Corpse", new Vector3(0f, 1f, distance), c => {
			c.AddComponent<Renderer>();
			c.AddComponent<ParticleSystem>();
			// The corpse's body mesh is the baseMesh child, which the candle hides.
			Rig.Make("baseMesh", c.transform, typeof(SkinnedMeshRenderer));
		});
	}

	[Fact]
	public void ShadowCorpseRunsInAndHurtsCloseWithTheCandleOut () {
		// Built 3 behind, the corpse runs in at speed 0.25. With the candle lit, at 1.4 behind, it
		// does nothing; once the candle is out it takes 50 health within 0.04 s.
		ShadowCorpse corpse = Corpse(-3f);
		Assert.Equal(1, corpse.shadowCorpseAction);
		Assert.Equal(0.25f, corpse.GetComponent<AIPath>().speed);
		Candle.candleLight = true;
		Host.Frame();
		Assert.False(corpse.transform.Find("baseMesh").GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.False(corpse.GetComponent<ParticleSystem>().isPlaying);
		corpse.transform.position = new Vector3(0f, 1f, -1.4f);
		Host.Frame();
		Assert.Equal(0, corpse.shadowCorpseAction);
		Assert.Equal(100, Rig.Health.health);
		Candle.candleLight = false;
		Host.Run(0.04f);
		Assert.Equal(50, Rig.Health.health);
		Assert.True(corpse.GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void ShadowCorpseSeenCloseFadesTheScreenAndGoes () {
		// Seen 1.9 in front at build time, the corpse is gone at once and the screen fade is full,
		// with no damage.
		ShadowCorpse corpse = Corpse(1.9f);
		Assert.False(corpse.gameObject.activeSelf);
		Assert.Equal(1f, GameObject.Find("CameraFade").GetComponent<CameraFade>().alpha, 1);
		Assert.Equal(100, Rig.Health.health);
	}
}
