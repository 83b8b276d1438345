/*
 * Covers the first moments of play: the intro comic's taps, the start of each game scene, the
 * analytics entries logged as Mixpanel lines, the difficulty values in force and progress kept
 * across a restart. Each test starts the host or a game, drives it with Do steps, and reads
 * results from named objects, static game state, FMOD instances and the log.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The intro comic, a round's start, analytics, the difficulty preset, and the saved progress
// that GameManager and VolumeControl keep.
public class StartTests : GameTest
{
	[Fact]
	public void IntroTapsRevealThePanelsThenLoadTheGame()
	{
		// Starts the host directly rather than through StartGame, so the intro comic runs and must
		// be tapped through.
		Host.Start();
		Do("tap 10 10");
		Assert.True(Named("TopRightFrame").activeSelf);
		Assert.True(Named("PlayButton").activeSelf);
		Assert.False(Named("TutorialTap").activeSelf);
		Do("tap 10 10", "tap 10 10", "tap 10 10");
		Assert.True(Named("VeryBottomFrame").activeSelf);
		Do("tap 10 10");
		Assert.False(Named("Page1").activeSelf);
		Assert.True(Named("TopRightLookDown").activeInHierarchy);
		Assert.False(Named("PlayButton").activeSelf);
		Do("tap 10 10", "tap 10 10");
		Assert.True(Named("BottomRightFrame").activeInHierarchy);

		// Zeroes timeScale first, so the check below shows that the last tap sets it back to 1.
		// One more frame then replaces the comic with the game scene and its CatCannon.
		Time.timeScale = 0;
		Object.FindObjectOfType<IntroComic>().OnPointerDown(new PointerEventData());
		Assert.True(Named("LoadingScreen").activeSelf);
		Assert.Equal(1, Time.timeScale);
		EngineHost.Frame();
		Assert.Null(Object.FindObjectOfType<IntroComic>());
		Assert.NotNull(Object.FindObjectOfType<CatCannon>());
	}

	[Fact]
	public void EachGameSceneStartsAFreshRoundAndSendsTheOneThatEnded()
	{
		StartGame();
		Assert.Equal(120, GameManager.Timer.time);
		Assert.DoesNotContain("Round Data", log.ToString());
		PastTutorial();
		// A 121 second wait outlasts the 120 second timer. PlayAgain must then log the ended round
		// with Pre-Continue Cats=2 and reset the cat count to 0.
		Do("tap 540 960", "wait 121", "click PlayAgain", "wait 0.1");
		Assert.Matches("Mixpanel: Round Data \\{Round Number=\\d+, Round Type=2, Gave up=False, .*Pre-Continue Cats=2, ", log.ToString());
		Assert.Equal(0, Game.roundData.totalCats);
		// The 0.1 second wait after PlayAgain lets the fresh timer tick just below 120, hence the
		// range.
		Assert.InRange(GameManager.Timer.time, 119.8f, 120);
		Assert.False(TotalScore.hasContinued);

		// A round given up is sent as such, and the next one starts out of the pause menu.
		Do("click MenuButton", "wait 5.1", "click GiveUp", "wait 5.1", "click PlayAgain", "wait 0.1");
		Assert.Matches("Mixpanel: Round Data \\{.*Gave up=True, ", log.ToString());
		Assert.Equal(0, Game.scoreData.gameIsPaused);
		Assert.Equal(0, FMODUnity.RuntimeManager.Instances.Last().getParameterValue("isPaused"));
	}

	[Fact]
	public void QuittingSendsEachDataSetOnceWithItsFieldsAndPlatform()
	{
		StartGame();
		// Quit is called twice, and the checks below require each of the three data sets to appear
		// exactly once, each ending with the ANDROID platform.
		EngineHost.Quit();
		EngineHost.Quit();
		string sent = log.ToString();
		Assert.Single(Regex.Matches(sent, "Mixpanel: Gameplay Data \\{First Time=True, Starts=1, Tutorial Completion=0, Play Time \\(in second\\)=[0-9.]+, Rounds=\\d+, Platform=ANDROID\\}"));
		Assert.Single(Regex.Matches(sent, "Mixpanel: Score Data \\{Total Stardust=0, .*Best Height \\(1 Round\\)=0, Platform=ANDROID\\}"));
		Assert.Single(Regex.Matches(sent, "Mixpanel: Round Data \\{.*Round Time \\(s\\)=[0-9.]+, Platform=ANDROID\\}"));
	}

	[Fact]
	public void StartUpPutsTheHardPresetInForce()
	{
		StartGame();
		// After start the time settings must read 120 to start, -1 as malus and 20 as the largest
		// bonus.
		Assert.Equal(120, GameVars.Time.startTime);
		Assert.Equal(-1, GameVars.Time.malus);
		Assert.Equal(20, GameVars.Time.maxBonus);
		// Four sections of five units up to a height of 20, at densities 1, 0.95, 0.9 and 0.85.
		Assert.Equal(5 + 4 + 4 + 4, Object.FindObjectsOfType<Star>().Length);
	}

	[Fact]
	public void BestsOnlyRiseAndSavedProgressComesBackInANewRun()
	{
		StartGame();
		// MostCats keeps 10 after a lower write of 3, while TotalCats takes the lower 35, so only
		// the best value refuses to fall.
		Game.MostCats = 10;
		Game.MostCats = 3;
		Game.BestHeight = 7;
		Game.TotalCats = 40;
		Game.TotalCats = 35;
		Game.Stardust = 50;
		Assert.Equal(10, Game.MostCats);
		Assert.Equal(35, Game.TotalCats);

		EngineHost.Reset();
		PlayerPrefs.Reload();
		StartGame();
		Assert.Equal(10, Game.MostCats);
		Assert.Equal(7, Game.BestHeight);
		Assert.Equal(35, Game.TotalCats);
		Assert.Equal(50, Game.Stardust);
		// The start counter reads 2 after the second start, and firstTime is cleared.
		Assert.Equal(2, Game.gameplayData.starts);
		Assert.False(Game.gameplayData.firstTime);
	}

	[Fact]
	public void MusicSettingsReachTheGameMusic()
	{
		StartGame();
		// Volume 0.5 with true as the second argument also mutes the music, as the isMuted
		// parameter and gameMusicMutedPref show.
		GameManager.VolumeControl.SetMusicVolume(0.5f, true);
		Do("wait 0.1");
		FMOD.Studio.EventInstance music = FMODUnity.RuntimeManager.Instances.Last();
		Assert.Equal(0.5f, music.getParameterValue("Volume"));
		Assert.Equal(1, music.getParameterValue("isMuted"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameMusicMutedPref"));

		// There is no PlayerPrefs.Reload here, yet after the reset the muted state and the 0.5
		// volume still come back into VolumeControl.
		EngineHost.Reset();
		StartGame();
		Assert.True(VolumeControl.musicMuted);
		Assert.Equal(0.5f, VolumeControl.musicVolume);
	}
}
