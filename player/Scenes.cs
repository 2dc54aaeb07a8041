using UnityEngine;

/// <summary>
/// The game's screen scenes as the engine would load them: each builder makes the objects that
/// the scene's scripts find by name, with styles and sounds set as the inspector has them.
/// </summary>
public static class Scenes {

	public const int Title = 0, Intro = 5, Credits = 7, ThankYou = 8;

	public static void Register () {
		Host.Register(Title, "Title", BuildTitle);
		Host.Register(Intro, "Intro", () => Host.Inspect(MainCamera().AddComponent<IntroScene>()));
		Host.Register(Credits, "Credits", () => Host.Inspect(MainCamera().AddComponent<CreditsScene>()).redColour = new Color(0.4f, 0f, 0f));
		Host.Register(ThankYou, "ThankYou", () => Host.Inspect(MainCamera().AddComponent<ThankYou>()).redColour = new Color(0.4f, 0f, 0f));
	}

	// The title camera zooms in on "title-zoom", whose last frame calls Title's LoadLevel.
	static void BuildTitle () {
		GameObject camera = MainCamera();
		camera.AddComponent<Animation>().AddClip("title-zoom", 5f, "LoadLevel");
		Host.Inspect(camera.AddComponent<Title>());
		new GameObject("Game Manager").AddComponent<GameControl>();
		GameObject music = new GameObject("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip("titleMusic", 60f);
		source.loop = true;
		Host.Inspect(music.AddComponent<MusicControl>());
	}

	static GameObject MainCamera () {
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}
}
