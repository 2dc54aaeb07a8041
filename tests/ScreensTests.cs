/*
 * Drives the game's front-end screens through the test host. Each fact seeds PlayerPrefs, loads a
 * scene with Host.Load, advances time with Host.Frame or Host.Run, then checks the drawn texts,
 * the loaded level index and the prefs written back. The constructor registers the scene builders,
 * so every Host.Load below resolves. OpenTitle sets the static Title.showIntroOnce before loading,
 * so the title stays up; the first fact leaves it unset and lands on the intro. Paired waits such
 * as 4.9 then 0.2 seconds check a scene change from both sides.
 */
using UnityEngine;
using Xunit;

// The title, intro, credits and thank-you screens, through the host's own scene builders.
public class ScreensTests : SceneTest {

	public ScreensTests () {
		// Runs once per fact, because xUnit builds a fresh instance for each test, so scene
		// indices like Scenes.Title resolve in every fact.
		Scenes.Register();
	}

	// Opens the title as the intro leaves it.
	static void OpenTitle () {
		global::Title.showIntroOnce = true;
		Host.Load(Scenes.Title);
		Host.Frame();
	}

	[Fact]
	public void TitleGoesToTheIntroOnceThenNewGameStartsLevelOne () {
		// Seeded nonzero so that the check after New Game shows the counter being reset to 0.
		PlayerPrefs.SetInt("totalJump", 4);
		Host.Load(Scenes.Title);
		Assert.Equal(Scenes.Intro, Application.loadedLevel);
		// This clears the intro, which the intro fact shows switching to the title between 11.9
		// and 12 seconds.
		Host.Run(12.1f);
		Assert.Equal(Scenes.Title, Application.loadedLevel);
		Assert.Contains("[New Game]", Host.texts);
		Host.Click("New Game");
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("inProgress"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalJump"));
		Host.Frame();
		Assert.True(GameObject.Find("Camera").GetComponent<Animation>().IsPlaying("title-zoom"));
		// The title is still loaded 4.9 seconds into the zoom, and the loop then allows up to ten
		// more frames for level 2 to load.
		Host.Run(4.9f);
		Assert.Equal(Scenes.Title, Application.loadedLevel);
		for (int i = 0; i < 10 && Application.loadedLevel != 2; i++) Host.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("LOADING PLEASE WAIT...", Host.texts);
	}

	[Fact]
	public void JournalShowsTimesAndDashesWhereThereIsNoRecord () {
		// 3725 s is 3600 + 120 + 5, so it shows as 1 hours 2 mins 5 secs, and 65 s shows as 0
		// hours 1 mins 5 secs.
		PlayerPrefs.SetFloat("totalTime", 3725f);
		PlayerPrefs.SetFloat("quickestDungeonTime", 65f);
		OpenTitle();
		Host.Click("Personal Journal");
		Host.Run(0.04f);
		Assert.Contains("Personal Journal", Host.texts);
		Assert.Contains("1 hours 2 mins 5 secs", Host.texts);
		Assert.Contains("0 hours 1 mins 5 secs", Host.texts);
		// No longest escape (0), no quickest death (never saved), no running time (0)
		Assert.Equal(3, Host.texts.FindAll(t => t == "-- hours -- mins -- secs").Count);
		Host.Click("Back");
		Host.Run(0.04f);
		Assert.Contains("[New Game]", Host.texts);
	}

	[Fact]
	public void GameInProgressAsksBeforeWipingAndContinues () {
		// With a saved game in progress, New Game asks for confirmation first, and answering No
		// must leave Level at 3.
		PlayerPrefs.SetInt("inProgress", 1);
		PlayerPrefs.SetInt("Level", 3);
		PlayerPrefs.SetInt("Continue Level", 1);
		OpenTitle();
		Host.Click("New Game");
		Host.Run(0.04f);
		Assert.Contains("All Progress Will Be Lost!\nAre You Sure?", Host.texts);
		Host.Click("No");
		Host.Run(0.04f);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Host.Click("Continue Game");
		Host.Run(5.1f);
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void EscapeAsksToQuitAndNoReturns () {
		OpenTitle();
		Host.PressKey("escape");
		Host.Frame();
		Assert.Contains("Quit Game?", Host.texts);
		Host.Click("No");
		Host.Run(0.04f);
		Assert.Contains("[New Game]", Host.texts);
		Host.PressKey("escape");
		Host.Frame();
		Host.Click("Yes");
		Host.Frame();
		Assert.True(Host.quit);
	}

	[Fact]
	public void UnlockedChallengeChamberStartsLevelNineAndKeepsTheStoryLevel () {
		PlayerPrefs.SetInt("Level", 3);
		OpenTitle();
		Assert.DoesNotContain("[Challenge Chamber]", Host.texts);
		// The menu entry appears only after the flag is set and a frame redraws it.
		Rig.Script<GameControl>("Game Manager").hellmodeUnlocked = true;
		Host.Frame();
		Host.Click("Challenge Chamber");
		Host.Frame();
		// Level switches to 9 while the story level, 3, is kept in TempLevel.
		Assert.Equal(9, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("TempLevel"));
	}

	[Fact]
	public void EndOfGameJournalUntilContinueAndLevelNineGoesBack () {
		PlayerPrefs.SetInt("EndGameStats", 1);
		PlayerPrefs.SetInt("Level", 9);
		PlayerPrefs.SetInt("TempLevel", 4);
		OpenTitle();
		// Opening the title with Level 9 copies TempLevel back into Level before any click is
		// made.
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Contains("End Of Game Journal", Host.texts);
		Assert.DoesNotContain("[New Game]", Host.texts);
		// While the journal is showing, escape brings up no quit prompt.
		Host.PressKey("escape");
		Host.Frame();
		Assert.DoesNotContain("Quit Game?", Host.texts);
		Host.Click("Continue");
		Host.Run(0.04f);
		Assert.Equal(0, PlayerPrefs.GetInt("EndGameStats"));
		Assert.Contains("[New Game]", Host.texts);
	}

	[Fact]
	public void IntroWarnsShowsTheLogoThenOpensTheTitle () {
		global::Title.showIntroOnce = true;
		Host.Load(Scenes.Intro);
		Host.Frame();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("Warning", Host.texts);
		Host.Run(6f);
		// At 6 seconds the only text drawn is an empty string.
		Assert.Equal(new[] { "" }, Host.texts);
		Host.Run(5.9f);
		Assert.Equal(Scenes.Intro, Application.loadedLevel);
		Host.Run(0.1f);
		Assert.Equal(Scenes.Title, Application.loadedLevel);
	}

	[Fact]
	public void CreditsCountTheNewspapersThenGoToTheThanksOnAClick () {
		PlayerPrefs.SetInt("Level1Newspaper", 1);
		PlayerPrefs.SetInt("Level2Newspaper", 1);
		PlayerPrefs.SetInt("Level5Newspaper", 1);
		PlayerPrefs.SetFloat("totalTime", 3725f);
		Host.Load(Scenes.Credits);
		Host.Frame();
		Assert.Contains("3 Found", Host.texts);
		Assert.Contains("Total Completed : 43%", Host.texts);
		Assert.Contains("1 hours 2 mins 5 secs", Host.texts);
		Host.ClickMouse();
		// At 4.9 seconds after the click, the music is fading but the credits scene is still
		// loaded; by 5.1 seconds the thanks scene has loaded.
		Host.Run(4.9f);
		Assert.True(MusicControl.volDown);
		Assert.Equal(Scenes.Credits, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(Scenes.ThankYou, Application.loadedLevel);
	}

	[Fact]
	public void ThanksEndTheGameIntoTheEndOfGameJournal () {
		PlayerPrefs.SetInt("inProgress", 1);
		global::Title.showIntroOnce = true;
		Host.Load(Scenes.ThankYou);
		Host.Frame();
		Assert.Contains("Thank You To All The Fans", Host.texts);
		Host.ClickMouse();
		Host.Run(4.9f);
		// EndGameStats is still 0 just before the change and is set once the title loads.
		Assert.Equal(0, PlayerPrefs.GetInt("EndGameStats"));
		Host.Run(0.2f);
		Assert.Equal(Scenes.Title, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("EndGameStats"));
		Assert.Equal(0, PlayerPrefs.GetInt("inProgress"));
		Host.Frame();
		Assert.Contains("End Of Game Journal", Host.texts);
	}
}
