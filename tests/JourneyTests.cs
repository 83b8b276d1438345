using System.Linq;
using UnityEngine;
using Xunit;

// The example's own session: the intro loads Game, the tutorial is passed, cats are thrown and
// landed, and the timer's end shows the results with a blurb.
public class JourneyTests : GameTest
{
	[Fact]
	public void AWholeRoundFromTheIntroToTheResults()
	{
		StartGame();
		Assert.NotNull(Object.FindObjectOfType<CatCannon>());
		PastTutorial();
		Assert.Equal(2, Game.gameplayData.tutorialIsDone);
		Do("tap 540 960", "land", "tap 540 960", "land", "wait 3");
		Assert.Equal(3, Game.roundData.totalCats);
		Assert.Equal(3, Game.roundData.totalHeight);
		Do("wait 121", "show");
		Assert.True(Named("Results").activeSelf);
		Assert.Contains("3 cats", TextOf("Blurb"));
		Assert.Contains("Canvas/Results/Blurb: ", log.ToString());
	}
}
