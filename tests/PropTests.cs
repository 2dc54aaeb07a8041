/*
 * Drives each switchable prop and each level-keyed ambient script through a scene built by Rig,
 * then asserts on the components those scripts are expected to change. Every test builds its scene
 * through Level, either directly or through a helper. Level stores the level number in
 * PlayerPrefs, builds the player, the Game Manager and the test's own objects, and runs one frame.
 * Objects are then reached by the names the scripts look for. Played sounds are checked by name
 * through Host.sounds, and time is moved on with Host.Frame and Host.Run, so with the random seed
 * fixed by SceneTest each outcome is repeatable.
 */
using UnityEngine;
using Xunit;

// The props the player switches, and the ambience set by level.
public class PropTests : SceneTest {

	/// <summary>
	/// Adds an AudioSource holding a 30-second clip of the given name, so a test can tell which
	/// clip a script put in or played by comparing names.
	/// </summary>
	static AudioSource Source (GameObject go, string clip) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, 30f);
		return source;
	}

	/// <summary>
	/// Builds a table lamp as the Lamp script expects it: a child named "lamp" carrying the Light
	/// and a ParticleSystem, and a sibling "Switch" that holds the script. The lit argument sets
	/// the light's starting state; both tests start it off.
	/// </summary>
	static Lamp LampSwitch (bool lit) {
		GameObject stand = Rig.Make("Table Lamp");
		Rig.Make("lamp", stand.transform, typeof(Light), typeof(ParticleSystem)).GetComponent<Light>().enabled = lit;
		return Rig.Add<Lamp>(Rig.Make("Switch", stand.transform));
	}

	[Fact]
	public void LampTogglesItsLightAndCountsIt () {
		Lamp lamp = null;
		// The lamp is built inside the build callback, so it exists before Level runs its frame;
		// the lambda fills in the captured local.
		Level("Main", 1, () => lamp = LampSwitch(false));
		Light light = GameObject.Find("lamp").GetComponent<Light>();
		// The camera's parent is the player body made by Rig.Player, which carries Interactions
		// and its lamp counter.
		Interactions interactions = Camera.main.transform.parent.GetComponent<Interactions>();
		lamp.lampSwitch();
		Assert.True(light.enabled);
		Assert.Equal(1, interactions.lampCount);
		// A second press turns the light off and takes the count back from 1 to 0; the sound list
		// must hold onSound and then offSound, in that order.
		lamp.lampSwitch();
		Assert.False(light.enabled);
		Assert.Equal(0, interactions.lampCount);
		Assert.Equal(new[] { "onSound", "offSound" }, Host.sounds.FindAll(s => s == "onSound" || s == "offSound"));
	}

	[Fact]
	public void FirstLampOnLevelTwoShocksOnce () {
		Lamp lamp = null;
		// On level 2 the first press is expected to shock the player instead of lighting the lamp,
		// and to record that in LampScare01.
		Level("Main", 2, () => lamp = LampSwitch(false));
		Light light = GameObject.Find("lamp").GetComponent<Light>();
		lamp.lampSwitch();
		Assert.Contains("shockSound", Host.sounds);
		Assert.False(light.enabled);
		Assert.True(light.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("LampScare01"));
		// The scare runs once: a second press adds no second shockSound, and it still leaves the
		// light off and the counter at 0.
		lamp.lampSwitch();
		Assert.False(light.enabled);
		Assert.Single(Host.sounds.FindAll(s => s == "shockSound"));
		Assert.Equal(0, Camera.main.transform.parent.GetComponent<Interactions>().lampCount);
	}

	[Fact]
	public void RadioSinkToiletAndShowerSwitch () {
		// Each prop gets the child names and AudioSource its script reads. The shower's source is
		// already playing, and the shower stands at z 4 with the player at the origin.
		Level("Main", 1, () => {
			GameObject radio = Rig.Make("Radio");
			Source(radio, "static");
			Rig.Make("Point light", radio.transform, typeof(Light));
			Rig.Add<Radio>(radio);
			GameObject sink = Rig.Make("Sink");
			Source(sink, "water");
			Rig.Make("Water", Rig.Make("simple_sin_002", sink.transform).transform, typeof(ParticleSystem));
			sink.AddComponent<Sink>();
			Source(Rig.Make("Toilet"), "flush").gameObject.AddComponent<Toilet>();
			GameObject shower = Rig.Make("Shower");
			Source(shower, "shower").Play();
			Rig.Make("Shower Border", shower.transform, typeof(Renderer));
			shower.transform.position = new Vector3(0f, 1.5f, 4f);
			shower.AddComponent<Shower>();
		});
		Radio radioScript = Rig.Script<Radio>("Radio");
		// When switched on, the radio is expected to swap its clip for radioStreams and light its
		// point light; when switched off, it stops both the source and the light.
		radioScript.radioSwitch();
		Assert.Equal("radioStreams", radioScript.GetComponent<AudioSource>().clip.name);
		Assert.True(radioScript.transform.Find("Point light").GetComponent<Light>().enabled);
		radioScript.radioSwitch();
		Assert.False(radioScript.GetComponent<AudioSource>().isPlaying);
		Assert.False(radioScript.transform.Find("Point light").GetComponent<Light>().enabled);

		Sink sink = Rig.Script<Sink>("Sink");
		// The sink's water particles sit two levels down, under simple_sin_002, and
		// GameObject.Find reaches them by name wherever they are.
		sink.sinkSwitch();
		Assert.True(GameObject.Find("Water").GetComponent<ParticleSystem>().isPlaying);
		sink.sinkSwitch();
		Assert.False(sink.GetComponent<AudioSource>().isPlaying);
		Assert.False(GameObject.Find("Water").GetComponent<ParticleSystem>().isPlaying);

		Rig.Script<Toilet>("Toilet").toiletSwitch();
		// A second press straight after the first must not add another flush sound.
		Rig.Script<Toilet>("Toilet").toiletSwitch();
		Assert.Single(Host.sounds.FindAll(s => s == "flush"));

		// The shower is checked after a frame each time: at z 4 it stays audible, and once it is
		// moved to z 2 the next frame is expected to mute it.
		Host.Frame();
		Assert.False(GameObject.Find("Shower").GetComponent<AudioSource>().mute);
		GameObject.Find("Shower").transform.position = new Vector3(0f, 1.5f, 2f);
		Host.Frame();
		Assert.True(GameObject.Find("Shower").GetComponent<AudioSource>().mute);
	}

	/// <summary>
	/// A material carrying only a name, so asserts can tell which of the TV's materials the screen
	/// renderer holds.
	/// </summary>
	static Material Named (string name) {
		Material m = new Material();
		m.name = name;
		return m;
	}

	[Fact]
	public void TvPlaysTheLevelsVideoAndBreaksAfterItsSwitchOns () {
		TV tv = null;
		// Level 4 decides which video the TV starts with: tvOn02 and vid02Sound are expected in
		// place after the first frame, without any switch press.
		Level("Main", 4, () => {
			GameObject set = Rig.Make("TV Set");
			GameObject screen = Rig.Make("Static", set.transform, typeof(Renderer));
			Source(screen, "static");
			Rig.Make("Spotlight", screen.transform, typeof(Light));
			tv = Rig.Add<TV>(Rig.Make("TV", set.transform, typeof(BoxCollider), typeof(ParticleSystem)));
			tv.tvOn02 = Named("tvOn02");
			tv.tvOff = Named("tvOff");
			tv.tvCracked = Named("tvCracked");
		});
		Renderer screenRenderer = GameObject.Find("Static").GetComponent<Renderer>();
		Assert.True(tv.on);
		Assert.Equal("tvOn02", screenRenderer.material.name);
		Assert.Equal("vid02Sound", screenRenderer.GetComponent<AudioSource>().clip.name);
		Assert.True(screenRenderer.GetComponent<AudioSource>().isPlaying);
		// Each pass switches the TV off, checks the off material, and switches it on again,
		// counting switch-ons until the TV disables its own collider. The cap of 20 ends the loop
		// if the TV never breaks; with seed 1, the break must come after 4 to 9 switch-ons.
		int switchOns = 0;
		while (tv.GetComponent<Collider>().enabled && switchOns < 20) {
			tv.tvSwitch();
			Assert.Equal("tvOff", screenRenderer.material.name);
			tv.tvSwitch();
			switchOns++;
		}
		Assert.InRange(switchOns, 4, 9);
		// Once broken, the screen shows the cracked material, the spotlight is off, the TV's
		// particles play, and tvPopSound has played exactly once.
		Assert.Equal("tvCracked", screenRenderer.material.name);
		Assert.False(GameObject.Find("Spotlight").GetComponent<Light>().enabled);
		Assert.True(tv.GetComponent<ParticleSystem>().isPlaying);
		Assert.Single(Host.sounds.FindAll(s => s == "tvPopSound"));
	}

	/// <summary>
	/// Builds the projector room for a level and returns the FilmProjector. The spools and film
	/// strip start hidden and the elevator door's collider starts disabled, so tests can see the
	/// projector turn each one on. filmSlide01 gets three distinct textures so Assert.Same can tell
	/// the slides apart.
	/// </summary>
	static FilmProjector Projector (int level) {
		FilmProjector projector = null;
		Level("Main", level, () => {
			GameObject room = Rig.Make("Projector Room");
			Rig.Make("Projector Screen", room.transform, typeof(Renderer));
			Rig.Make("Photo", Rig.Make("Projector Camera", room.transform).transform, typeof(Renderer));
			Rig.Make("Elevator Door", null, typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			GameObject go = Rig.Make("Projector", room.transform, typeof(Animation));
			Source(go, "whirr");
			GameObject spot = Rig.Make("Projector Spotlight", go.transform, typeof(Light), typeof(AudioSource));
			Rig.Make("Cone", spot.transform, typeof(Renderer));
			Rig.Make("Beam", spot.transform, typeof(ParticleSystem));
			foreach (string reel in new[] { "Reel 01", "Reel 02" }) Rig.Make("Spool", Rig.Make(reel, go.transform).transform, typeof(Renderer)).GetComponent<Renderer>().enabled = false;
			Rig.Make("Strip", Rig.Make("Film Group", Rig.Make("Mesh", go.transform).transform).transform, typeof(Renderer)).GetComponent<Renderer>().enabled = false;
			projector = Rig.Add<FilmProjector>(go);
			projector.filmSlide01 = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		});
		return projector;
	}

	[Fact]
	public void ProjectorFitsTheReelThenPlaysTheFirstFilm () {
		// Set before Projector loads the level, so the stored film flag is already in place when
		// the level loads.
		PlayerPrefs.SetInt("Level4Film", 1);
		FilmProjector projector = Projector(5);
		Renderer photo = GameObject.Find("Photo").GetComponent<Renderer>();
		// With film held, the first press only fits the reel: the strip is shown, fitReelSound
		// plays, two thoughts are queued, and the projector stays silent.
		projector.projectorSwitch();
		Assert.True(GameObject.Find("Strip").GetComponent<Renderer>().enabled);
		Assert.Contains("fitReelSound", Host.sounds);
		Assert.Equal(new[] { "The film seems to fit perfectly...", "I should turn it on to view it" }, Thoughts);
		Assert.False(projector.GetComponent<AudioSource>().isPlaying);
		// The second press starts the film; on level 5 it also records Level5Scare and enables the
		// elevator door collider.
		projector.projectorSwitch();
		Assert.True(projector.GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("Projector Screen").GetComponent<Renderer>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Level5Scare"));
		Assert.True(GameObject.Find("Elevator Door").GetComponent<Collider>().enabled);
		// Slides change on a timer: the first shows after one frame and the second after 5.02 more
		// seconds, so each slide lasts about 5 seconds.
		Host.Frame();
		Assert.Same(projector.filmSlide01[0], photo.material.mainTexture);
		Host.Run(5.02f);
		Assert.Same(projector.filmSlide01[1], photo.material.mainTexture);
		projector.projectorSwitch();
		Assert.False(projector.GetComponent<AudioSource>().isPlaying);
		Assert.False(GameObject.Find("Projector Screen").GetComponent<Renderer>().enabled);
		Assert.Contains("offSound", Host.sounds);
		// While the projector is off, 10 seconds pass without the slide moving on; switching it
		// back on shows the third slide at once.
		Host.Run(10f);
		Assert.Same(projector.filmSlide01[1], photo.material.mainTexture);
		projector.projectorSwitch();
		Assert.Same(projector.filmSlide01[2], photo.material.mainTexture);
	}

	[Fact]
	public void ProjectorWithoutFilmHintsOnce () {
		// This test never sets Level4Film, so the projector on level 3 has no film.
		FilmProjector projector = Projector(3);
		projector.projectorSwitch();
		// Two presses queue the two hint thoughts only once and leave the strip hidden.
		projector.projectorSwitch();
		Assert.Equal(new[] { "Looks like a film projector...", "If only I had some film to view..." }, Thoughts);
		Assert.False(GameObject.Find("Strip").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void LightsTakeTheLevelsColour () {
		// Level 3 is expected to take the level3 colour, which is red here.
		Level("Dungeon", 3, () => {
			LightChange change = Rig.Make("Hall Light", null, typeof(Light), typeof(LightChange)).GetComponent<LightChange>();
			change.level3 = new Color32(255, 0, 0, 255);
			change.level7 = new Color32(0, 0, 255, 255);
		});
		Assert.Equal(Color.red, Rig.Script<Light>("Hall Light").color);
		// A second level is loaded in the same test: on level 8 the light stays white, even though
		// a level7 colour is set.
		Level("End", 8, () => Rig.Make("Hall Light", null, typeof(Light), typeof(LightChange)).GetComponent<LightChange>().level7 = new Color32(0, 0, 255, 255));
		Assert.Equal(Color.white, Rig.Script<Light>("Hall Light").color);
	}

	/// <summary>
	/// Makes a painting with the RandomPainting script and its canvas renderer at
	/// Mesh/Frame/Painting01, the path the asserts walk.
	/// </summary>
	static GameObject Painting (string name) {
		GameObject painting = Rig.Make(name, null, typeof(RandomPainting));
		Rig.Make("Painting01", Rig.Make("Frame", Rig.Make("Mesh", painting.transform).transform).transform, typeof(Renderer));
		return painting;
	}

	[Fact]
	public void PaintingsTiltAndTheCryingOneBleeds () {
		Texture2D blood = new Texture2D(1, 1);
		Level("Main", 1, () => {
			Painting("Crying Painting").GetComponent<RandomPainting>().cryingPaintingBlood = blood;
			Painting("Portrait");
		});
		// The tilt must lie within 20 degrees either way. eulerAngles wraps into 0 to 360, so a
		// tilt of -5 degrees reads as 355 and passes the second check.
		float tilt = GameObject.Find("Portrait").transform.eulerAngles.z;
		Assert.True(tilt <= 20f || tilt >= 340f);
		// After 0.98 seconds, only the crying painting carries the blood texture in the Standard
		// shader's detail albedo slot, scrolled to a y offset of 1/80.
		Host.Run(0.98f);
		Material crying = GameObject.Find("Crying Painting").transform.Find("Mesh").Find("Frame").Find("Painting01").GetComponent<Renderer>().material;
		Assert.Same(blood, crying.GetTexture("_DetailAlbedoMap"));
		Assert.Equal(1f / 80f, crying.GetTextureOffset("_DetailAlbedoMap").y, 5);
		Assert.Null(GameObject.Find("Portrait").transform.Find("Mesh").Find("Frame").Find("Painting01").GetComponent<Renderer>().material.GetTexture("_DetailAlbedoMap"));
	}

	[Fact]
	public void OneRandomPictureShows () {
		Level("Main", 1, () => {
			GameObject wall = Rig.Make("Pictures");
			// Four pictures sit under one parent, and exactly one of them is expected to stay
			// active.
			for (int i = 0; i < 4; i++) Rig.Make("Picture " + i, wall.transform);
			wall.AddComponent<RandomPicture>();
		});
		int shown = 0;
		foreach (Transform picture in GameObject.Find("Pictures").transform) if (picture.gameObject.activeSelf) shown++;
		Assert.Equal(1, shown);
	}

	[Fact]
	public void TexturesScrollSwayAndSwap () {
		// Three distinct textures, so Assert.Same can tell which frame the swapper shows.
		Texture2D[] frames = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Level("Dungeon", 1, () => {
			Rig.Make("Blood River Rise", null, typeof(Renderer), typeof(TextureRotate));
			Rig.Make("Banner", null, typeof(Renderer), typeof(TextureRotate));
			Rig.Make("Flicker", null, typeof(Renderer), typeof(TextureSwapAnimator)).GetComponent<TextureSwapAnimator>().frames = frames;
		});
		// After 0.98 seconds the river's offset has reached 1, the banner's has moved to about
		// 0.01, and the swapper is on its second frame.
		Host.Run(0.98f);
		Assert.Equal(1f, Rig.Script<Renderer>("Blood River Rise").material.mainTextureOffset.x, 4);
		Assert.Equal(0.01f, Rig.Script<Renderer>("Banner").material.mainTextureOffset.x, 4);
		Assert.Same(frames[1], Rig.Script<Renderer>("Flicker").material.mainTexture);
		// One more frame keeps the banner near 0.01 but past it, which shows it is still moving.
		Host.Frame();
		Assert.Equal(0.01f, Rig.Script<Renderer>("Banner").material.mainTextureOffset.x, 3);
		Assert.True(Rig.Script<Renderer>("Banner").material.mainTextureOffset.x > 0.01f);
	}
}
