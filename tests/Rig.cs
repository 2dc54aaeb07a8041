using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with the game's static state cleared, and ends with no
// script error caught by the host.
public abstract class SceneTest : IDisposable {

	protected SceneTest () {
		Host.Reset();
		UnityEngine.Random.InitState(1);
		Inventory.Reset();
		Inventory.skulls = 0;
		MapCam.theMap = false;
		NewspaperCam.theNewspaper = NewspaperCam.newsTimeout = false;
		NoteCam.theNote = NoteCam.timeout = false;
		RandomScare.randomScareInProgress = RandomScare.teleportBackTrigger = false;
		HeartRate.heartShock = false;
		RandomSteamTimer.RandomSteamBool = false;
		MusicControl.volDown = MusicControl.musicDown = MusicControl.musicUp = false;
		VirtualJoystickRegion.VJRnormals = Vector2.zero;
		Title.showIntroOnce = false;
	}

	public void Dispose () {
		Assert.Empty(Host.errors);
	}

	// Loads a scene of that name made by build, as the engine wakes a loaded scene.
	protected static void Scene (string name, Action build, int index = 3) {
		Host.Load(index, name, build);
	}

	// A level of a scene with the player standing at the origin, the Game Manager and what build
	// adds, run for one frame.
	protected static void Level (string scene, int level, Action build) {
		PlayerPrefs.SetInt("Level", level);
		Scene(scene, () => {
			Rig.Player(scene == "Dungeon" ? "ThePlayer" : "ThePlayer02").transform.position = new Vector3(0f, 1f, 0f);
			Rig.Manager();
			build();
		});
		Host.Frame();
	}

	// The Game Manager's queues of thoughts and goals, and the lines shown from them.
	protected static List<string> Thoughts { get { return Rig.Script<QueryDisplay>("Game Manager").foundNotes; } }
	protected static List<string> Goals { get { return Rig.Script<TextDisplay>("Game Manager").foundNotes; } }
	protected static string Thought { get { return Rig.Script<Text>("Query Display").text; } }
	protected static string Goal { get { return Rig.Script<Text>("Text Display").text; } }
}

// Builders for the parts of a scene that the scripts find by name.
public static class Rig {

	public static GameObject Make (string name, Transform parent = null, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static T Add<T> (GameObject go) where T : Component {
		return Host.Inspect(go.AddComponent<T>());
	}

	// The player body with its camera, candle, flash and light, as the scenes have it.
	public static GameObject Player (string name = "ThePlayer") {
		GameObject body = Make(name, null, typeof(CharacterController), typeof(Health), typeof(Interactions), typeof(RandomScare));
		body.AddComponent<AudioSource>().clip = new AudioClip("steps", 1f);
		Make("Dust", body.transform, typeof(ParticleSystem));
		GameObject cam = Make("Main Camera", body.transform, typeof(Camera), typeof(Shake), typeof(SmoothMouseLook), typeof(UnityStandardAssets.ImageEffects.BlurOptimized));
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0.8f, 0f);
		cam.AddComponent<Animation>().AddClip("player-walk", 1f);
		Make("Candle", cam.transform, typeof(Candle));
		Make("Flash", cam.transform, typeof(Light));
		Make("Light", cam.transform, typeof(Light));
		return body;
	}

	// The Game Manager with its displays.
	public static GameObject Manager () {
		GameObject gm = Make("Game Manager", null, typeof(TextDisplay), typeof(QuitGame), typeof(Timer), typeof(GameControl));
		Add<QueryDisplay>(gm);
		Add<Inventory>(gm);
		Make("Query Display", null, typeof(Text));
		Make("Text Display", null, typeof(Text));
		return gm;
	}

	public static T Script<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// Presses and lets go of an input button, one frame each.
	public static void Tap (string button) {
		Host.HoldButton(button);
		Host.Frame();
		Host.ReleaseButton(button);
		Host.Frame();
	}

	public static Health Health { get { return Camera.main.transform.GetComponentInParent<Health>(); } }

	public static GameObject Floor (Vector3 at) {
		GameObject floor = Make("Floor");
		floor.transform.position = at;
		floor.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);
		return floor;
	}
}
