/*
 * Drives the menu-side scripts on a shared host clock. Each test builds the objects a scene would
 * hold, advances time with Host.Run or feeds a click or touch, then checks canvases, audio, alpha,
 * static flags or Application.loadedLevelName. Scene loads are observed only by name, and
 * Host.onLoad lets a test build the objects a newly loaded level needs. Timing assertions bracket
 * each event between two run lengths, and the MainMenu helper supplies the canvas and hero setup
 * that several tests share.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Splash, logo, main menu, hero choice, touch buttons, loading screen and ads.
/// </summary>
public class MenuTests : WorldTest
{
	[Fact]
	public void TheSplashShowsTheNameThenTheLogoWithItsClipsThenLoadsTheLogoScene ()
	{
		SplashManager splash = new GameObject("Splash").AddComponent<SplashManager>();
		splash.canvasName = new GameObject("NameCanvas");
		splash.canvasLogo = new GameObject("LogoCanvas");
		AudioManager audio = splash.gameObject.AddComponent<AudioManager>();
		splash.gameObject.AddComponent<AudioSource>();
		audio.splash01 = Level.Clip("splash01", 1);
		audio.splash02 = Level.Clip("splash02", 2);
		// The first clip starts between 0.48 s and 0.52 s: nothing plays after 0.48 s, and
		// splash01 plays after a further 0.04 s.
		Host.Run(0.48f);
		Assert.True(splash.canvasName.activeSelf);
		Assert.False(splash.canvasLogo.activeSelf);
		Assert.False(splash.audio.isPlaying);
		Host.Run(0.04f);
		Assert.Equal("splash01", splash.audio.clip.name);
		Assert.True(splash.audio.isPlaying);
		// By 3.12 s in total the name canvas is hidden, the logo canvas is shown and splash02 is
		// playing.
		Host.Run(2.6f);
		Assert.False(splash.canvasName.activeSelf);
		Assert.True(splash.canvasLogo.activeSelf);
		Assert.Equal("splash02", splash.audio.clip.name);
		Assert.True(splash.audio.isPlaying);
		// The logo scene loads between 6.00 s (0.48 + 0.04 + 2.6 + 2.88) and 6.04 s; an empty name
		// means no level has loaded yet.
		Host.Run(2.88f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.04f);
		Assert.Equal("LogoScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheLogoScreenFadesInLogoAndTextAndAClickLoadsTheMenu ()
	{
		LogoScene logo = new GameObject("Logo").AddComponent<LogoScene>();
		logo.logo = logo.gameObject.AddComponent<Image>();
		logo.text = logo.gameObject.AddComponent<Text>();
		// The logo is fully transparent at 2.98 s and past half opacity by 3.98 s, while the text
		// only passes half by 6.98 s, so the text fades in after the logo.
		Host.Run(2.98f);
		Assert.Equal(0, logo.logo.canvasRenderer.GetAlpha());
		Host.Run(1);
		Assert.True(logo.logo.canvasRenderer.GetAlpha() > 0.5f);
		Assert.Equal(0, logo.text.canvasRenderer.GetAlpha());
		Host.Run(3);
		Assert.True(logo.text.canvasRenderer.GetAlpha() > 0.5f);
		// A click anywhere loads MainMenu, with no Run between the click and the check.
		Host.Click(0, 0);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// The main menu scene: its canvases, the three heroes and the buttons' scripts.
	static CanvasManager MainMenu ()
	{
		// The canvases are plain named objects, so GameObject.Find, which returns only active
		// objects, shows which one the manager left active.
		foreach (string canvas in new[] { "Main-Canvas", "Character-Canvas", "Credits-Canvas" })
			new GameObject(canvas);
		CanvasManager canvases = new GameObject("Canvases").AddComponent<CanvasManager>();
		CharacterManager heroes = canvases.gameObject.AddComponent<CharacterManager>();
		// Each hero is shared by both managers; only Marcus, the B hero, carries the Player tag
		// and the animation scripts that the hero-walk test watches.
		canvases.cMarcus = heroes.heroB = new GameObject("Marcus") { tag = "Player" };
		canvases.cNatalia = heroes.heroA = new GameObject("Natalia");
		canvases.cTabitha = heroes.heroC = new GameObject("Tabitha");
		heroes.heroB.AddComponent<Animation>();
		heroes.heroB.AddComponent<MenuAnimation>();
		// One step lets the new components start before a test calls them.
		Host.Run(Host.step);
		return canvases;
	}

	[Fact]
	public void TheMainMenuSwitchesCanvasesAndItsButtonsLoadTheirScenes ()
	{
		CanvasManager canvases = MainMenu();
		// Each switch makes its own canvas findable and the previously shown one unfindable.
		canvases.SwitchHero();
		Assert.NotNull(GameObject.Find("Character-Canvas"));
		Assert.Null(GameObject.Find("Main-Canvas"));
		canvases.SwitchCreditsGUI();
		Assert.NotNull(GameObject.Find("Credits-Canvas"));
		Assert.Null(GameObject.Find("Character-Canvas"));
		canvases.SwitchMainGUI();
		Assert.NotNull(GameObject.Find("Main-Canvas"));
		Assert.Null(GameObject.Find("Credits-Canvas"));
		// Each button script loads its scene after one step; LoadScene takes no name and goes to
		// DemoStore.
		canvases.gameObject.AddComponent<LoadLevel>().LoadScene();
		Host.Run(Host.step);
		Assert.Equal("DemoStore", Application.loadedLevelName);
		new GameObject("Buttons").AddComponent<StartGame>().ChangeToScene("LoadingScene");
		Host.Run(Host.step);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		new GameObject("Buttons").AddComponent<ReturnMenu>().ChangeToScene("MainMenu");
		Host.Run(Host.step);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheMenuHeroWalksAndIdlesAModelTurnsAndTheBestScoreShows ()
	{
		// The stored best score must appear as the Text's string, here "42".
		PlayerPrefs.SetInt("Player Score", 42);
		GameObject hero = MainMenu().cMarcus;
		GameObject best = new GameObject("Best");
		best.AddComponent<Text>();
		best.AddComponent<HighscoreManager>();
		// A rotation of 90 on y over one second turns forward from (0, 0, 1) to (1, 0, 0), so the
		// value is applied per second.
		best.AddComponent<MC_AutoRotate>().rotation = new Vector3(0, 90, 0);
		Host.Run(1);
		Assert.Equal("42", best.GetComponent<Text>().text);
		Assert.Equal(new Vector3(1, 0, 0), best.transform.forward);
		// The menu hero is walking at 7 s in total and idle again at 14.1 s.
		Host.Run(6);
		Assert.True(hero.animation.IsPlaying("walking"));
		Host.Run(7.1f);
		Assert.True(hero.animation.IsPlaying("Idle"));
	}

	[Fact]
	public void BackToTheMainMenuResetsTheHeroToB ()
	{
		CanvasManager canvases = MainMenu();
		CharacterManager heroes = canvases.GetComponent<CharacterManager>();
		// Choosing A sets the static flag charA and swaps which hero is active; going back to the
		// main canvas restores B as the chosen and only active hero.
		heroes.CharacterA();
		Assert.True(CharacterManager.charA && !CharacterManager.charB && heroes.heroA.activeSelf && !heroes.heroB.activeSelf);
		canvases.SwitchMainGUI();
		Assert.True(!CharacterManager.charA && CharacterManager.charB && !CharacterManager.charC);
		Assert.True(!heroes.heroA.activeSelf && heroes.heroB.activeSelf && !heroes.heroC.activeSelf);
	}

	[Fact]
	public void TheChosenHeroAloneIsActiveInTheLevelAndTheCameraFollowsIt ()
	{
		CharacterManager heroes = MainMenu().GetComponent<CharacterManager>();
		heroes.CharacterC();
		Assert.True(!heroes.heroA.activeSelf && !heroes.heroB.activeSelf && heroes.heroC.activeSelf);
		Assert.True(CharacterManager.charC && !CharacterManager.charA && !CharacterManager.charB);
		// onLoad builds the level's objects when ControlTest loads; the choice made before the
		// load must survive it, as the static flags do.
		Host.onLoad = level =>
		{
			CharacterEnabler enabler = new GameObject("Heroes").AddComponent<CharacterEnabler>();
			CameraMov follow = new GameObject("Main Camera").AddComponent<CameraMov>();
			follow.charA = enabler.charA = new GameObject("A");
			follow.charB = enabler.charB = new GameObject("B");
			follow.charC = enabler.charC = new GameObject("C");
			enabler.charC.transform.position = new Vector3(4, 0, -2);
		};
		Application.LoadLevel("ControlTest");
		// After two steps the unchosen heroes are inactive, so Find misses them.
		Host.Run(2 * Host.step);
		Assert.Null(GameObject.Find("A"));
		Assert.Null(GameObject.Find("B"));
		Assert.NotNull(GameObject.Find("C"));
		// C stands at (4, 0, -2), so the camera sits at the offset (2, 6, 3) from it.
		Assert.Equal(new Vector3(6, 6, 1), GameObject.Find("Main Camera").transform.position);
	}

	/// <summary>
	/// Each menu script is paired with the tag of the highlight object it toggles.
	/// </summary>
	[Theory]
	[InlineData(typeof(NewGame), "BackNG")]
	[InlineData(typeof(LevelSelection), "BackLS")]
	[InlineData(typeof(CharacterSelection), "BackCS")]
	public void ATouchOnAMenuButtonHighlightsItAndLoadsTheLevelWhenItEnds (System.Type script, string highlightTag)
	{
		// The camera looks down from y 10 on a 20 by 20 background, and the button sits one unit
		// above it at the origin, so a tap at (0, 0) should hit the button first.
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
		new GameObject("Background").AddComponent<Collider>().size = new Vector3(20, 1, 20);
		GameObject button = new GameObject("Button");
		button.transform.position = new Vector3(0, 1, 0);
		button.AddComponent<Collider>();
		// AddComponent is invoked by reflection because the script type is known only at run time,
		// from the InlineData.
		typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(button, null);
		GameObject highlight = new GameObject("Highlight") { tag = highlightTag };
		Host.Run(Host.step);
		Assert.False(highlight.activeSelf);
		// Began on the button lights the highlight, Moved off it to (5, 5) clears it, and Ended
		// back on it loads ControlTest.
		Host.Tap(new Touch { position = new Vector2(0, 0), phase = TouchPhase.Began });
		Assert.True(highlight.activeSelf);
		Host.Tap(new Touch { position = new Vector2(5, 5), phase = TouchPhase.Moved });
		Assert.False(highlight.activeSelf);
		Host.Tap(new Touch { position = new Vector2(0, 0), phase = TouchPhase.Ended });
		Assert.Equal("ControlTest", Application.loadedLevelName);
	}

	[Fact]
	public void TheLoadingScreenLoadsItsLevelAfterFiveSeconds ()
	{
		new GameObject("Loading").AddComponent<LoadingManager>().lvlLoad = "ControlTest";
		// The level is not loaded at exactly 5 s but is by 5.04 s.
		Host.Run(5);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.04f);
		Assert.Equal("ControlTest", Application.loadedLevelName);
	}

	[Fact]
	public void EachLoadOfTheAdSceneShowsOneAdThatPausesTheGame ()
	{
		// onLoad adds an AdManager for every loaded level; calling it directly sets up the first
		// one without a load.
		Host.onLoad = level => new GameObject("Ads").AddComponent<AdManager>();
		Host.onLoad("MainMenu");
		// Within one second the ad must finish, logging "Finished", and be shown exactly once with
		// pause set.
		Assert.Contains("Finished", Logged(() => Host.Run(1)));
		Assert.True(Assert.Single(Advertisement.shows).pause);
		// Loading the scene again adds a fresh AdManager, which shows a second ad.
		Application.LoadLevel("MainMenu");
		Host.Run(1);
		Assert.Equal(2, Advertisement.shows.Count);
	}
}
