/*
 * Builds levels with the in-game overlays and checks how menu, thought queue, captions, hints,
 * map, newspaper, note and touch buttons react. The checks use shared static flags such as
 * MapCam.theMap, NoteCam.theNote, NewspaperCam.theNewspaper, MusicControl.volDown and
 * RandomScare.randomScareInProgress, along with Inventory counts. The tests show that each
 * overlay's flag changes what the others and the buttons do, and that camera animation events sent
 * with SendMessage complete each show or hide step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The in-game menu, thoughts and goals, captions, the inventory hint, the map, the newspaper and
// note overlays and the touch buttons.
public class OverlayTests : SceneTest {

	/// <summary>
	/// Escape opens the save prompt, turns off mouse look and shows the cursor, and "No" closes it
	/// again within 0.04 s. "Yes" starts the volume fade. Candles are still held at 4.9 s, but by
	/// 5.1 s scene 0 is loaded, candles are reset and skulls are kept.
	/// </summary>
	[Fact]
	public void MenuSavesAndExitsOrCloses () {
		Level("Main", 3, () => { });
		QuitGame menu = Rig.Script<QuitGame>("Game Manager");
		Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Host.PressKey("escape");
		Host.Frame();
		Assert.Contains("[Save Game & Exit?]", Host.texts);
		Assert.False(Camera.main.GetComponent<SmoothMouseLook>().enabled);
		Assert.True(Cursor.visible);
		Host.Click("No");
		Host.Run(0.04f);
		Assert.False(menu.exitMenu);
		Assert.True(Camera.main.GetComponent<SmoothMouseLook>().enabled);
		Inventory.candles = 3;
		Inventory.skulls = 2;
		Host.PressKey("escape");
		Host.Frame();
		Host.Click("Yes");
		Host.Frame();
		Assert.True(MusicControl.volDown);
		Host.Run(4.9f);
		Assert.Equal(3, Inventory.candles);
		Host.Run(0.2f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, Inventory.candles);
		Assert.Equal(2, Inventory.skulls);
	}

	/// <summary>
	/// In Limbo escape never opens the menu. In the Dungeon, after a frame with a scare in
	/// progress, exitMenu is false and the prompt text is absent.
	/// </summary>
	[Fact]
	public void MenuStaysShutInLimboAndDuringAScare () {
		Level("Limbo", 3, () => { });
		Host.PressKey("escape");
		Host.Frame();
		Assert.False(Rig.Script<QuitGame>("Game Manager").exitMenu);
		Level("Dungeon", 3, () => { });
		Host.PressKey("escape");
		Host.Frame();
		RandomScare.randomScareInProgress = true;
		Host.Frame();
		Assert.False(Rig.Script<QuitGame>("Game Manager").exitMenu);
		Assert.DoesNotContain("[Save Game & Exit?]", Host.texts);
	}

	/// <summary>
	/// Two queued thoughts are shown one after another with a single note sound for the first. The
	/// text is at half alpha after 1 s, the second text shows after about 4 s, and the display is
	/// empty after about 8 s. Being on the train still lets a thought show and play its sound.
	/// </summary>
	[Fact]
	public void ThoughtsShowOneAtATimeWithANoteSound () {
		Level("Dungeon", 1, () => { });
		QueryDisplay thoughts = Rig.Script<QueryDisplay>("Game Manager");
		Text shown = Rig.Script<Text>("Query Display");
		thoughts.foundNotes.Add("What is this place?");
		thoughts.foundNotes.Add("I should look around");
		Host.Frame();
		Assert.Equal("What is this place?", shown.text);
		Assert.Equal(new[] { "noteSounds" }, Host.sounds.FindAll(s => s == "noteSounds"));
		Host.Run(1f);
		Assert.Equal(0.5f, shown.material.color.a, 2);
		Host.Run(3.02f);
		Assert.Equal("I should look around", shown.text);
		Host.Run(4.02f);
		Assert.Equal("", shown.text);

		Camera.main.transform.GetComponentInParent<Interactions>().onTrain = true;
		thoughts.foundNotes.Add("The train is moving");
		Host.Frame();
		Assert.Equal("The train is moving", shown.text);
		Assert.Equal(2, Host.sounds.FindAll(s => s == "noteSounds").Count);
	}

	/// <summary>
	/// With Level set to 100 the captions run and fade: half alpha after 1 s, the next caption by
	/// 8.1 s, and cleared and disabled by 16.1 s. On level 1 nothing is drawn and the script
	/// disables itself.
	/// </summary>
	[Fact]
	public void CaptionsPlayOnlyOnLevelHundred () {
		PlayerPrefs.SetInt("Level", 100);
		Scene("Dungeon", () => { Rig.Make("Intro"); Rig.Make("Captions", null, typeof(IntroText)); });
		IntroText captions = Rig.Script<IntroText>("Captions");
		Host.Frame();
		Assert.Contains("[Pavor Nocturnus\n(pa-vor noc-tur-nus)\nNight-terrors]", Host.texts);
		Host.Run(1f);
		Assert.Equal(0.5f, captions.introStyle.normal.textColor.a, 2);
		Host.Run(7.1f);
		Assert.StartsWith("[A disorder of sleep", Host.texts[0]);
		Host.Run(8f);
		Assert.Equal("", captions.introTextString);
		Assert.False(captions.enabled);

		PlayerPrefs.SetInt("Level", 1);
		Scene("Dungeon", () => { Rig.Make("Intro"); Rig.Make("Captions", null, typeof(IntroText)); });
		Host.Frame();
		Assert.Empty(Host.texts);
		Assert.False(Rig.Script<IntroText>("Captions").enabled);
	}

	/// <summary>
	/// The hint needs exactly one artifact and no open map. Both the map flag and a second artifact
	/// hide it.
	/// </summary>
	[Fact]
	public void WheelHintShowsWithOneArtifactAndNoOverlay () {
		Level("Dungeon", 3, () => { });
		const string hint = "[ELEVATOR WHEEL FOUND\nFIND THE EXIT]";
		Assert.DoesNotContain(hint, Host.texts);
		Inventory.artifact = 1;
		Host.Frame();
		Assert.Contains(hint, Host.texts);
		MapCam.theMap = true;
		Host.Frame();
		Assert.DoesNotContain(hint, Host.texts);
		MapCam.theMap = false;
		Inventory.artifact = 2;
		Host.Frame();
		Assert.DoesNotContain(hint, Host.texts);
	}

	/// <summary>
	/// The level-up sound is expected at 5 and 10 skulls and not at 4 or 6, and staying at 5 does
	/// not repeat it, so it plays twice in total. Inventory.Reset clears candles but keeps skulls.
	/// </summary>
	[Fact]
	public void ChallengeLevelSoundsEveryFifthSkullOnce () {
		Level("Dungeon", 9, () => { });
		Inventory.skulls = 4;
		Host.Frame();
		Inventory.skulls = 5;
		Host.Run(0.1f);
		Inventory.skulls = 6;
		Host.Frame();
		Inventory.skulls = 10;
		Host.Run(0.1f);
		Assert.Equal(2, Host.sounds.FindAll(s => s == "hellmodeLevelUp").Count);
		Inventory.candles = 2;
		Inventory.Reset();
		Assert.Equal(0, Inventory.candles);
		Assert.Equal(10, Inventory.skulls);
	}

	/// <summary>
	/// Map Edge is a separate renderer that the map events switch on and off.
	/// </summary>
	static void MapCamera () {
		GameObject map = Rig.Make("Map Camera", null, typeof(Camera));
		map.AddComponent<Animation>();
		Host.Inspect(map.AddComponent<MapCam>());
		Rig.Make("Map Edge", null, typeof(Renderer));
	}

	/// <summary>
	/// Tapping Map sets the flag, enables the camera and plays map-up. The MapUp event then shows
	/// the edge, plays the sound and counts totalMap once. A second tap clears the flag, and
	/// MapDown disables the camera and edge.
	/// </summary>
	[Fact]
	public void MapButtonTogglesTheMapAndItsEventsShowIt () {
		Level("Dungeon", 1, MapCamera);
		GameObject map = GameObject.Find("Map Camera");
		Assert.False(map.GetComponent<Camera>().enabled);
		Assert.Contains("[Map]", Host.texts);
		Assert.True(map.GetComponent<Animation>().IsPlaying("map-down"));
		Rig.Tap("Map");
		Assert.True(MapCam.theMap);
		Assert.Contains("[Exit Map]", Host.texts);
		Assert.True(map.GetComponent<Camera>().enabled);
		Assert.True(map.GetComponent<Animation>().IsPlaying("map-up"));
		map.SendMessage("MapUp");
		Assert.True(GameObject.Find("Map Edge").GetComponent<Renderer>().enabled);
		Assert.Contains("mapSound", Host.sounds);
		Assert.Equal(1, PlayerPrefs.GetInt("totalMap"));
		map.SendMessage("MapBob");
		Assert.True(map.GetComponent<Animation>().IsPlaying("map-bob"));
		Rig.Tap("Map");
		Assert.False(MapCam.theMap);
		map.SendMessage("MapDown");
		Assert.False(map.GetComponent<Camera>().enabled);
		Assert.False(GameObject.Find("Map Edge").GetComponent<Renderer>().enabled);
	}

	/// <summary>
	/// On the elevator, two taps leave the map shut and show the warning once, with nothing left
	/// queued. An open note hides the Map label, and a player killed by a 100-point attack cannot
	/// open the map.
	/// </summary>
	[Fact]
	public void MapStaysShutOnTheElevatorDeadOrUnderAnotherOverlay () {
		Level("Dungeon", 1, MapCamera);
		Interactions interactions = Camera.main.transform.GetComponentInParent<Interactions>();
		interactions.onElevator = true;
		Rig.Tap("Map");
		Rig.Tap("Map");
		Assert.False(MapCam.theMap);
		Assert.Equal("Wait until you get off the elevator...", Thought);
		Assert.Empty(Thoughts);
		interactions.onElevator = false;
		NoteCam.theNote = true;
		Rig.Tap("Map");
		Assert.False(MapCam.theMap);
		Assert.DoesNotContain("[Map]", Host.texts);
		NoteCam.theNote = false;
		Rig.Health.Attack(100);
		Rig.Tap("Map");
		Assert.False(MapCam.theMap);
	}

	/// <summary>
	/// On level 2 both renderers get papers[1], so the texture index is the level minus one.
	/// NewsReady shows the background, hides FogOfWar and sets newsTimeout. Stepping onto the
	/// elevator clears the newspaper flag, and NewsNotReady reverses these changes.
	/// </summary>
	[Fact]
	public void NewspaperShowsTheLevelsPaperOnItsCamera () {
		Texture2D[] papers = new Texture2D[7];
		for (int i = 0; i < 7; i++) papers[i] = new Texture2D(1, 1);
		Level("Dungeon", 2, () => {
			GameObject cam = Rig.Make("News Camera", null, typeof(Camera), typeof(Animation));
			Host.Inspect(cam.AddComponent<NewspaperCam>()).newspaperTextures = papers;
			Rig.Make("News Background", null, typeof(Renderer));
			Rig.Make("FogOfWar", null, typeof(Renderer));
			Rig.Make("Newspaper", null, typeof(Renderer), typeof(Newspaper));
		});
		GameObject news = GameObject.Find("News Camera");
		Renderer background = GameObject.Find("News Background").GetComponent<Renderer>();
		Assert.Same(papers[1], background.material.mainTexture);
		Assert.Same(papers[1], GameObject.Find("Newspaper").GetComponent<Renderer>().material.mainTexture);
		Assert.False(background.enabled);
		Assert.True(news.GetComponent<Animation>().IsPlaying("newspaper-down"));
		NewspaperCam.theNewspaper = true;
		Host.Frame();
		Assert.True(news.GetComponent<Camera>().enabled);
		Assert.True(news.GetComponent<Animation>().IsPlaying("newspaper-up"));
		news.SendMessage("NewspaperUp");
		news.SendMessage("NewsReady");
		Assert.True(background.enabled);
		Assert.False(GameObject.Find("FogOfWar").GetComponent<Renderer>().enabled);
		Assert.True(NewspaperCam.newsTimeout);
		Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;
		Host.Frame();
		Assert.False(NewspaperCam.theNewspaper);
		news.SendMessage("NewspaperDown");
		news.SendMessage("NewsNotReady");
		Assert.False(news.GetComponent<Camera>().enabled);
		Assert.True(GameObject.Find("FogOfWar").GetComponent<Renderer>().enabled);
		Assert.False(NewspaperCam.newsTimeout);
	}

	/// <summary>
	/// The note follows the same sequence as the newspaper: the flag plays note-up, the ready event
	/// shows the paper and plays noteSound, the elevator clears the flag, and NoteDown hides the
	/// paper and camera.
	/// </summary>
	[Fact]
	public void NoteShowsItsPaperAndTheElevatorClosesIt () {
		Level("Dungeon", 2, () => {
			GameObject cam = Rig.Make("Note Camera", null, typeof(Camera), typeof(Animation));
			Host.Inspect(cam.AddComponent<NoteCam>());
			GameObject note = Rig.Make("Note Background", null, typeof(Renderer));
			Rig.Make("Note Background Paper", note.transform, typeof(Renderer));
			Rig.Make("FogOfWar", null, typeof(Renderer));
		});
		GameObject cam2 = GameObject.Find("Note Camera");
		Renderer paper = GameObject.Find("Note Background Paper").GetComponent<Renderer>();
		NoteCam.theNote = true;
		Host.Frame();
		Assert.True(cam2.GetComponent<Animation>().IsPlaying("note-up"));
		cam2.SendMessage("NoteUp");
		cam2.SendMessage("NoteReady");
		Assert.True(paper.enabled);
		Assert.True(NoteCam.timeout);
		Assert.Contains("noteSound", Host.sounds);
		Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;
		Host.Frame();
		Assert.False(NoteCam.theNote);
		Assert.True(cam2.GetComponent<Animation>().IsPlaying("note-down"));
		cam2.SendMessage("NoteDown");
		Assert.False(paper.enabled);
		Assert.False(cam2.GetComponent<Camera>().enabled);
	}

	/// <summary>
	/// The buttons are children of Mobile Buttons, and a scale of 1 or 0 on x marks each one shown
	/// or hidden.
	/// </summary>
	static void Buttons () {
		Rig.Make("Mobile Buttons", null, typeof(MobileButtons));
		foreach (string name in new[] { "MapButton", "CandleButton", "JumpButton", "AutoRunButton", "CloseButton" }) {
			Rig.Make(name, GameObject.Find("Mobile Buttons").transform);
		}
	}

	/// <summary>
	/// With no overlay every button except Close shows. The map hides Jump and AutoRun, and the
	/// newspaper leaves Close alone. In Main the whole button set is expected to be removed.
	/// </summary>
	[Fact]
	public void TouchButtonsFollowTheOverlays () {
		Level("Dungeon", 1, Buttons);
		float Scale (string name) { return GameObject.Find(name).transform.localScale.x; }
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 0f }, new[] { Scale("MapButton"), Scale("CandleButton"), Scale("JumpButton"), Scale("AutoRunButton"), Scale("CloseButton") });
		MapCam.theMap = true;
		Host.Frame();
		Assert.Equal(new[] { 1f, 1f, 0f, 0f, 0f }, new[] { Scale("MapButton"), Scale("CandleButton"), Scale("JumpButton"), Scale("AutoRunButton"), Scale("CloseButton") });
		NewspaperCam.theNewspaper = true;
		Host.Frame();
		Assert.Equal(new[] { 0f, 0f, 0f, 0f, 1f }, new[] { Scale("MapButton"), Scale("CandleButton"), Scale("JumpButton"), Scale("AutoRunButton"), Scale("CloseButton") });

		Level("Main", 1, Buttons);
		Assert.Null(GameObject.Find("Mobile Buttons"));
		Assert.Null(GameObject.Find("CloseButton"));
	}
}
