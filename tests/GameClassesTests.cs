/*
 * Checks the shared classes the scripts rest on: Health's damage and god mode, Interactions'
 * countdowns, the three CameraFade channels, GameStats' PlayerPrefs counters, TextDisplay's goal
 * queue, Timer, Spawner and RandomScare's teleport. Each test builds a small Dungeon scene, with
 * Rig.Player and Rig.Manager where needed, then steps the host or calls the class directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules of the game's own classes that the scripts rest on.
public class GameClassesTests : SceneTest {

	[Fact]
	public void HealthTakesDamageUntilDeathButNotInGodMode () {
		Scene("Dungeon", () => Rig.Player());
		Health health = Rig.Health;
		// Attack takes 30 from 100, leaving 70. BladeKill at full damage leaves exactly 0 and
		// dead. In god mode an Attack of 100 changes nothing.
		health.Attack(30);
		Assert.Equal(70, health.health);
		Assert.False(health.dead);
		health.BladeKill(100);
		Assert.True(health.dead);
		Assert.Equal(0, health.health);

		Scene("Dungeon", () => Rig.Player());
		Rig.Health.godMode = true;
		Rig.Health.Attack(100);
		Assert.False(Rig.Health.dead);
		Assert.Equal(100, Rig.Health.health);
	}

	[Fact]
	public void SharedTimersStopAtExactlyZero () {
		Scene("Dungeon", () => Rig.Player());
		Interactions interactions = Rig.Health.GetComponent<Interactions>();
		interactions.sparkTimer = 0.05f;
		interactions.fenceSteamTimer = 1f;
		interactions.skeletonFallTimer = 0.03f;
		// Timers of 0.05 and 0.03 both stop at exactly 0 within 0.1 s instead of going negative,
		// while the 1 s timer reaches 0 only in the next second.
		Host.Run(0.1f);
		Assert.Equal(0f, interactions.sparkTimer);
		Assert.Equal(0f, interactions.skeletonFallTimer);
		Assert.True(interactions.fenceSteamTimer > 0f);
		Host.Run(1f);
		Assert.Equal(0f, interactions.fenceSteamTimer);
	}

	[Fact]
	public void FadeCallsBackOnceAfterDelayAndDuration () {
		Scene("Dungeon", () => { });
		int calls = 0;
		// With a delay of 1 s and a duration of 0.5 s, there is no callback at 1.46 s and one by
		// 1.52 s, with alpha at 1 and no repeat.
		CameraFade.StartAlphaFade(Color.black, false, 1f, 0.5f, () => calls++);
		Host.Run(1.46f);
		Assert.Equal(0, calls);
		Host.Run(0.06f);
		Assert.Equal(1, calls);
		Assert.Equal(1f, GameObject.Find("CameraFade").GetComponent<CameraFade>().alpha);
		Host.Run(1f);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ThreeFadesRunAtOnceAndANewFadeReplacesItsOwn () {
		Scene("Dungeon", () => { });
		List<string> done = new List<string>();
		// A second CameraFade fade replaces the first, whose callback never runs. The channels
		// then finish in order of length: 3 at 0.5 s, 1 at 1 s, 2 at 2 s. Channel 2 is half-way at
		// 1 s.
		CameraFade.StartAlphaFade(Color.black, true, 1f, 0f, () => done.Add("replaced"));
		CameraFade.StartAlphaFade(Color.black, true, 1f, 0f, () => done.Add("1"));
		CameraFade2.StartAlphaFade(Color.red, false, 2f, 0f, () => done.Add("2"));
		CameraFade3.StartAlphaFade(Color.white, false, 0.5f, 0f, () => done.Add("3"));
		Host.Run(1f);
		Assert.Equal(0.5f, GameObject.Find("CameraFade2").GetComponent<CameraFade2>().alpha, 2);
		Host.Run(1.1f);
		Assert.Equal(new[] { "3", "1", "2" }, done);
	}

	[Fact]
	public void StatsCountUpAndResetToNoRecord () {
		GameStats.TotalJump();
		GameStats.TotalJump();
		GameStats.TotalMap();
		Assert.Equal(2, PlayerPrefs.GetInt("totalJump"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalMap"));
		PlayerPrefs.SetFloat("totalTime", 50f);
		// ResetStats zeroes the counters and totals and sets the quickest times to infinity, so
		// any later time counts as a record.
		GameStats.ResetStats();
		Assert.Equal(0, PlayerPrefs.GetInt("totalJump"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("totalTime"));
		Assert.Equal(Mathf.Infinity, PlayerPrefs.GetFloat("quickestDungeonTime"));
		Assert.Equal(Mathf.Infinity, PlayerPrefs.GetFloat("quickestDeathTime"));
	}

	[Fact]
	public void GoalLinesShowOneAtATimeThenClear () {
		Scene("Dungeon", () => { Rig.Player(); Rig.Manager(); });
		TextDisplay goals = Rig.Script<TextDisplay>("Game Manager");
		UnityEngine.UI.Text shown = Rig.Script<UnityEngine.UI.Text>("Text Display");
		goals.foundNotes.Add("FIND THE EXIT");
		Inventory.notes = 2;
		goals.GenerateNote();
		Host.Frame();
		Assert.Equal("FIND THE EXIT", shown.text);
		// Each line shows for about 4 s. The note line is built from Inventory.notes, and the text
		// is empty once the queue runs out.
		Host.Run(4.02f);
		Assert.Equal("NOTE 2 FOUND", shown.text);
		Host.Run(4.02f);
		Assert.Equal("", shown.text);
	}

	[Fact]
	public void TimerKillsThePlayerAtZero () {
		Scene("Dungeon", () => { Rig.Player(); Rig.Manager(); });
		Timer timer = Rig.Script<Timer>("Game Manager");
		// The countdown does not run until startTimer is set. From 61 s it shows 1:00 first, and
		// at zero it kills the player and shows 0:00.
		timer.timeLeft = 61f;
		Host.Run(2f);
		Assert.False(Rig.Health.dead);
		timer.startTimer = true;
		Host.Frame();
		Assert.Contains("1:00", Host.texts);
		Host.Run(61f);
		Assert.True(Rig.Health.dead);
		Assert.Contains("0:00", Host.texts);
	}

	[Fact]
	public void SpawnerBringsMaryBackAndMakesTheGhost () {
		GameObject mary = Host.Prefab("Mary");
		mary.AddComponent<MaryAI>();
		GameObject ghost = Host.Prefab("Ghost");
		Scene("Dungeon", () => {
			Spawner spawner = Rig.Make("Spawner", null, typeof(Spawner)).GetComponent<Spawner>();
			spawner.transform.position = new Vector3(3f, 0f, 4f);
			spawner.maryPrefab = mary;
			spawner.ghostPrefab = ghost;
			// With a 1 s respawn time Mary is absent at 0.9 s and present with her MaryAI by 1.1
			// s, and the timer starts counting again.
			spawner.maryRespawnTime = 1f;
		});
		Host.Run(0.9f);
		Assert.Null(GameObject.Find("Mary"));
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("Mary").GetComponent<MaryAI>());
		Assert.True(Rig.Script<Spawner>("Spawner").marySpawnTimer < 0.2f);
		Rig.Script<Spawner>("Spawner").SpawnGhost();
		// SpawnGhost places the ghost clone at the spawner's own position.
		Assert.Equal(new Vector3(3f, 0f, 4f), GameObject.Find("Ghost(Clone)").transform.position);
	}

	[Fact]
	public void TeleportBackPutsThePlayerWhereTheSceneStarted () {
		Scene("Dungeon", () => Rig.Player().transform.position = new Vector3(1f, 2f, 3f));
		Host.Frame();
		Transform body = Camera.main.transform.parent;
		body.position = new Vector3(9f, 2f, 9f);
		RandomScare.teleportBackTrigger = true;
		Host.Frame();
		// Setting the static flag sends the body back to where the scene placed it, and the flag
		// is then cleared.
		Assert.Equal(new Vector3(1f, 2f, 3f), body.position);
		Assert.False(RandomScare.teleportBackTrigger);
	}
}
