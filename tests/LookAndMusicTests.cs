/*
 * Drives mouse and joystick axes through the player rig and checks the resulting yaw and pitch. It
 * also builds a Music object to check which clip plays for each scene and level, and how the
 * listener and source volumes fade over time. Music writes the Level pref before building the
 * scene, so the music script sees the level when it starts.
 */
using UnityEngine;
using Xunit;

// Mouse look, and the music by scene and level.
public class LookAndMusicTests : SceneTest {

	/// <summary>
	/// Horizontal input from mouse and joystick is summed, 1.5 plus 0.5 giving 2, which is expected
	/// to turn the body to 30 degrees yaw after one frame while the camera keeps zero local yaw.
	/// Pitch goes to 345, which is -15, and after 0.1 s reaches 300, which is -60. Reversed input
	/// then moves it to the opposite clamp at 60.
	/// </summary>
	[Fact]
	public void MouseTurnsThePlayersYawAndTheCamerasPitchWithinTheClamp () {
		Scene("Dungeon", () => Rig.Player());
		Transform body = GameObject.Find("ThePlayer").transform;
		Host.SetAxis("Mouse X", 1.5f);
		Host.SetAxis("Joy Right X", 0.5f);
		Host.SetAxis("Mouse Y", 1f);
		Host.Frame();
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Equal(30f, body.eulerAngles.y, 3);
		Assert.Equal(345f, Camera.main.transform.localEulerAngles.x, 3);
		Assert.Equal(0f, Camera.main.transform.localEulerAngles.y, 3);
		Host.Run(0.1f);
		Assert.Equal(180f, body.eulerAngles.y, 3);
		Assert.Equal(300f, Camera.main.transform.localEulerAngles.x, 3);
		Host.SetAxis("Mouse X", 0f);
		Host.SetAxis("Joy Right X", 0f);
		Host.SetAxis("Mouse Y", -3f);
		Host.Run(0.1f);
		Assert.Equal(180f, body.eulerAngles.y, 3);
		Assert.Equal(60f, Camera.main.transform.localEulerAngles.x, 3);
	}

	/// <summary>
	/// In MouseX mode the yaw lands on the camera's local y rather than the body, and pitch is
	/// ignored. In MouseY mode pitch clamps at 300 and the body never turns.
	/// </summary>
	[Fact]
	public void SingleAxisModesTurnOnlyTheCamera () {
		Scene("Dungeon", () => Rig.Player());
		SmoothMouseLook look = Camera.main.GetComponent<SmoothMouseLook>();
		look.axes = SmoothMouseLook.RotationAxes.MouseX;
		Host.SetAxis("Mouse X", 2f);
		Host.SetAxis("Mouse Y", 2f);
		Host.Frame();
		Assert.Equal(30f, Camera.main.transform.localEulerAngles.y, 3);
		Assert.Equal(0f, Camera.main.transform.localEulerAngles.x, 3);
		look.axes = SmoothMouseLook.RotationAxes.MouseY;
		Host.Run(0.1f);
		Assert.Equal(300f, Camera.main.transform.localEulerAngles.x, 3);
		Assert.Equal(0f, GameObject.Find("ThePlayer").transform.eulerAngles.y, 3);
	}

	/// <summary>
	/// The placed clip is named "placed" so a case can check that it was kept. One frame runs
	/// before returning so the script has started.
	/// </summary>
	static MusicControl Music (string scene, int level) {
		PlayerPrefs.SetInt("Level", level);
		Scene(scene, () => {
			GameObject music = new GameObject("Music");
			music.AddComponent<AudioSource>().clip = new AudioClip("placed", 60f);
			Host.Inspect(music.AddComponent<MusicControl>());
		});
		Host.Frame();
		return GameObject.Find("Music").GetComponent<MusicControl>();
	}

	/// <summary>
	/// The last case expects the placed clip to be kept on Dungeon level 8.
	/// </summary>
	[Theory]
	[InlineData("Main", 3, "hallwayAmbience")]
	[InlineData("Dungeon", 2, "horrorAmbience")]
	[InlineData("Dungeon", 5, "level04Ambience")]
	[InlineData("Dungeon", 6, "level06Ambience")]
	[InlineData("Dungeon", 7, "level07Ambience")]
	[InlineData("End", 8, "undergroundTunnelAmbience")]
	[InlineData("Dungeon", 8, "placed")]
	public void MusicPlaysTheClipOfTheSceneAndLevel (string scene, int level, string clip) {
		AudioSource source = Music(scene, level).GetComponent<AudioSource>();
		Assert.Equal(clip, source.clip.name);
		Assert.True(source.isPlaying);
	}

	/// <summary>
	/// The expected volumes pin the fade rates: the listener reaches 0.1 after 0.18 s, then 0.07
	/// after 0.06 s of volDown. The source drops to 0.97 after 0.2 s of musicDown. Main differs,
	/// with the listener at 0.0102 after 1 s.
	/// </summary>
	[Fact]
	public void MusicFadesTheSceneInAndOut () {
		Music("Dungeon", 1);
		Host.Run(0.18f);
		Assert.Equal(0.1f, AudioListener.volume, 4);
		MusicControl.volDown = true;
		Host.Run(0.06f);
		Assert.Equal(0.07f, AudioListener.volume, 4);
		MusicControl.musicUp = false;
		MusicControl.musicDown = true;
		AudioSource source = GameObject.Find("Music").GetComponent<AudioSource>();
		Host.Run(0.2f);
		Assert.Equal(0.97f, source.volume, 4);

		Music("Main", 1);
		Host.Run(1f);
		Assert.Equal(0.0102f, AudioListener.volume, 4);
	}
}
