/*
 * Keeps lifetime score statistics for analytics; the constructor calls Reset so the score counters
 * start at zero. Only the stardust, lifetime totals and single-round bests go into the event
 * dictionary, while highScore and the pause and music fields are stored alongside.
 */
using System.Collections.Generic;

public class ScoreData : AnalyticsBase
{
	public int highScore = 0;
	public int stardust = 0;
	public int totalCats = 0;
	public int totalStars = 0;
	public int mostCats = 0;
	public int mostStars = 0;
	public int bestHeight = 0;
	public int gameIsPaused = 0;
	public int gameMusicMuted = 0;
	public float gameMusicVolume = 1.0f;

	public ScoreData()
	{
		Reset();
	}

	public override Dictionary<string, object> GenerateEventDict()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>
		{
			{"Total Stardust", stardust},
			{"Total Cats Ever", totalCats},
			{"Totals Stars Ever", totalStars},
			{"Most Cats (1 Round)", mostCats},
			{"Most Stars (1 Round)", mostStars},
			{"Best Height (1 Round)", bestHeight}
		};

		return dict;
	}

	public override void Reset()
	{
		highScore = stardust = totalCats = totalStars = mostCats = mostStars = bestHeight = 0;
	}

	public override string GetName()
	{
		return "Score Data";
	}
}
