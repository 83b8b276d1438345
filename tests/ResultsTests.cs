/*
 * Drives whole rounds through the GameTest helpers and checks the results screen, the saved bests
 * and the video reward popups at a round's end. Tower builds a standing tower and EndRound brings
 * the round timer to its end. Most tests call them in that order before asserting on named
 * objects, texts and Game values. Two tests reset the engine host and reload PlayerPrefs before
 * starting again, so their last checks read what was stored rather than what is still in memory.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The results and best scores, the video rewards.
public class ResultsTests : GameTest
{
	// The tutorial, then more cats landed on the tower, up to a tower as high as its cats.
	static void Tower(int cats)
	{
		StartGame();
		PastTutorial();
		// The loop runs cats - 1 times, so Tower(10) makes nine taps and landings. The tests still
		// expect 10 cats, so one more comes from the tutorial steps.
		for (int i = 1; i < cats; i++) Do("tap 540 960", "land");
		Do("wait 3");
	}

	static void EndRound()
	{
		// Leaves half a second on the clock, and the 1.6 second wait runs it out with time to
		// spare, so the results screen is up when the caller checks it.
		GameManager.Timer.time = 0.5f;
		Do("wait 1.6");
	}

	[Fact]
	public void TheResultsTallyAreSkippableKeepTheBestsAndShowNewUnlocks()
	{
		Tower(10);
		EndRound();
		Assert.True(Named("Results").activeSelf);
		Assert.Contains("10 ", TextOf("Blurb"));
		// Skip is clicked 0.6 seconds into the tally, and the total must already read the final 10
		// a tenth of a second later.
		Do("wait 0.6", "click Skip", "wait 0.1");
		Assert.Equal("10", TextOf("TotalScore"));
		Assert.False(Named("Skip").activeSelf);
		Assert.False(Named("PopupPanel").activeSelf);
		Assert.True(Named("UnlockPopup").activeSelf);
		Assert.Equal("Beanie", TextOf("UnlockText"));
		Assert.Equal("gh_beanie", CollectiblesUI.targetKey);
		Assert.True(Unlockables.GetUnlocked("gh_beanie"));
		Assert.Equal("10", TextOf("MostCats"));
		Do("click UnlockView", "wait 2");
		Assert.True(Named("ItemsView").activeSelf);
		// Expects 1 - 200/1200, about 0.83 to two decimals, so the items view has scrolled a sixth
		// of the way down from the top.
		Assert.Equal(1 - 200f / 1200, Named("ItemsView").GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition, 2);

		// Reset plus Reload drops in-memory state, so the checks below see only saved values,
		// including gh_beanie stored as 2.
		EngineHost.Reset();
		PlayerPrefs.Reload();
		StartGame();
		Assert.Equal(10, Game.MostCats);
		Assert.Equal(10, Game.BestHeight);
		Assert.Equal(10, Game.TotalCats);
		Assert.Equal(2, PlayerPrefs.GetInt("gh_beanie"));
	}

	[Fact]
	public void ARoundIsCountedOnceWhenSkippedEarlyOrEndedWithNoCats()
	{
		Tower(3);
		EndRound();
		// Skip is clicked with no wait, early in the tally, and the totals must still count the
		// round's 3 cats only once.
		Do("click Skip", "wait 1");
		Assert.Equal(3, Game.TotalCats);
		Assert.Equal(3, Game.BestHeight);

		// The second round lands no cats, so its score stays 0, yet the star taken in it still
		// raises TotalStars to 1.
		Do("click PlayAgain", "wait 0.1", "tap 540 960", "star", "fall");
		EndRound();
		Do("wait 1");
		Assert.Equal(0, Game.roundData.totalScore);
		Assert.Equal(1, Game.TotalStars);
	}

	[Fact]
	public void TheBlurbFitsTheCatCount()
	{
		StartGame();
		UIManager.Instance.ShowResults(0);
		Do("wait 0.1");
		GameObject blurb = Named("Blurb");
		// Each count is paired with the private list it should draw from. Besides 0 and 1, the
		// pairs 99 and 100 must pick goodBlurbs and greatBlurbs.
		foreach ((int cats, string list) in new[] { (0, "awfulBlurbs"), (1, "badBlurbs"), (99, "goodBlurbs"), (100, "greatBlurbs") })
		{
			// The blurb is turned off and on around the new round data so that it sets its text
			// again from the fresh count.
			blurb.SetActive(false);
			Game.roundData = new RoundData();
			Game.roundData.AddCats(cats);
			blurb.SetActive(true);
			// Reads the private list by reflection and formats each entry with the count, so the
			// shown text must equal one of them.
			string[] blurbs = (string[])typeof(Blurbs).GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(blurb.GetComponent<Blurbs>());
			Assert.Contains(TextOf("Blurb"), blurbs.Select(b => string.Format(b, cats)));
		}
	}

	[Fact]
	public void AVideoBuysAContinueAndTheNextRoundEndTalliesAgain()
	{
		Tower(12);
		EndRound();
		Do("wait 1.5");
		Assert.Equal("Watch a video to keep playing?", TextOf("PopupText"));
		Do("click Yes", "wait 0.5");
		Assert.NotNull(Object.FindObjectOfType<FakeAd>());
		Do("wait 0.6");
		Assert.Null(Object.FindObjectOfType<FakeAd>());
		Assert.Equal("Thanks! Press OK to continue.", TextOf("PopupText"));
		// Sets lives to 3 before OK, so the checks below show the continue bringing lives back to
		// 9 and the timer to 60.
		Game.roundData.lives = 3;
		Game.gameplayData.tutorialIsDone = 5;
		Do("click OK");
		Assert.False(Named("Results").activeSelf);
		Assert.Equal(60, GameManager.Timer.time, 0);
		Assert.Equal(9, Game.roundData.lives);

		// One more landing makes 13. The next round end must tally and record it as the new most
		// cats, with no second continue offer.
		Do("tap 540 960", "land");
		Assert.Equal(13, Game.roundData.totalCats);
		EndRound();
		Do("wait 1.5");
		Assert.Equal("13", TextOf("TotalScore"));
		Assert.False(Named("PopupPanel").activeSelf);
		Assert.Equal(13, Game.MostCats);

		// A later continue offer turned down leaves the round over.
		Game.roundData.lives = 3;
		// Opens the continue offer directly. Declining it keeps the results shown, with the timer
		// at 0 and lives left at 3.
		Named("PopupAd").GetComponent<PopupAd>().ShowMe(PopupAd.RewardType.CONTINUE);
		Do("click No");
		Assert.True(Named("Results").activeSelf);
		Assert.Equal(0, GameManager.Timer.time);
		Assert.Equal(3, Game.roundData.lives);
	}

	[Fact]
	public void StardustVideosRunOutUntilTheCooldownEnds()
	{
		StartGame();
		Do("click FreeStardust");
		Assert.Equal("Watch a video to earn 100 stardust?", TextOf("PopupText"));
		Do("click Yes", "wait 1.1");
		Assert.Equal(100, Game.Stardust);
		Assert.Equal("You got 100 stardust!", TextOf("PopupText"));
		Do("click OK", "click FreeStardust");
		Assert.False(Named("Yes").activeSelf);
		// After one video, Yes is hidden, a countdown starting at 4:5 is shown and AdsAvailable is
		// stored as 0.
		Assert.StartsWith("New video available in 4:5", TextOf("PopupText"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdsAvailable"));
		Do("click OK");

		// Backdates AdTimer by one second, stored as a DateTime binary string, so the cooldown is
		// over and Yes returns without waiting.
		PlayerPrefs.SetString("AdTimer", System.DateTime.Now.AddSeconds(-1).ToBinary().ToString());
		Do("click FreeStardust");
		Assert.True(Named("Yes").activeSelf);
		Do("click No");

		// The round holds 30 stardust before the doubling video. Afterwards the total is 130, the
		// popup mentions 60, twice the round's 30, and the round is flagged as doubled.
		Game.roundData.AddStardust(30);
		Named("PopupAd").GetComponent<PopupAd>().ShowMe(PopupAd.RewardType.MULTIPLY);
		Do("click Yes", "wait 1.1");
		Assert.Equal(130, Game.Stardust);
		Assert.True(Game.roundData.doubledStardust);
		Assert.Contains("60", TextOf("PopupText"));
	}
}
