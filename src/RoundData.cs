/*
 * Tracks one round's statistics for analytics, splitting each counter into a pre-continue half and
 * a post-continue half. Every Add or Set method writes to the pre half until SetContinued sets the
 * continued flag, and to the post half after it; the total properties sum both halves. For correct
 * timing, SetContinued must run before SetPostContinuedTime, and both must take times on the same
 * clock as the roundStart given to the constructor. The static RoundNumber is shared by all
 * instances and advanced by SendParams.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundData : AnalyticsBase
{
    /// <summary>
    /// Shared across every RoundData and read by GameplayData; within this class it changes only in
    /// SendParams, once per call.
    /// </summary>
    public static int RoundNumber = 0;

    public int roundType = 2;
    public bool gaveUp = false;
    /// <summary>
    /// In mode 0, KillCats takes one life per lost cat.
    /// </summary>
    public int lives = 9;
	private bool continued = false;
	private float roundStart;


	// Pre-continue
	private int preContdCats = 0;
	private int postContdCats = 0;

	private int preContdCatsLost = 0;
	private int postContdCatsLost = 0;

	private int preContdStars = 0;
	private int postContdStars = 0;

	private int preContdStardust = 0;
	private int postContdStardust = 0;

	private int preContdHeight = 0;
	private int postContdHeight = 0;

	private int preContdShtickyCats = 0;
	private int postContdShtickyCats = 0;

	public bool doubledStardust = false;

	private float preContdTime = 0;
	private float postContdTime = 0;

	public RoundData(float roundStart)
	{
		this.roundStart = roundStart;
	}

	/// <summary>
	/// Leaves roundStart at 0, so the times are measured from zero on that clock.
	/// </summary>
	public RoundData()
	{
	}

	public float totalTime
    {
        get { return preContdTime + postContdTime; }
    }
    
	public int totalScore
    {
		get { return totalCats - totalCatsLost; }
	}

	public int totalHeight
    {
		get { return preContdHeight + postContdHeight; }
	}

	public int totalCats 
	{
		get { return preContdCats + postContdCats; }
	}

	public int totalCatsLost
    {
		get { return preContdCatsLost + postContdCatsLost; }
	}

	public int totalStars
    {
		get { return preContdStars + postContdStars; }
	}

	public int totalStardust
    {
		get { return preContdStardust + postContdStardust; }
	}

	public override Dictionary<string, object> GenerateEventDict()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>
		{
			{"Round Number", RoundNumber},
			{"Round Type", roundType},
			{"Gave up", gaveUp},
			{"Continued", continued},
			{"Pre-Continue Cats", preContdCats},
			{"Post-Continue Cats", postContdCats},
			{"Pre-Continue Cats Lost", preContdCatsLost},
			{"Post-Continue Cats Lost", postContdCatsLost},
			{"Pre-Continue Stars", preContdStars},
			{"Post-Continue Stars", postContdStars},
			{"Pre-Continue Stardust", preContdStardust},
			{"Post-Continue Stardust", postContdStardust},
			{"Pre-Continue Height", preContdHeight},
			{"Post-Continue Height", postContdHeight},
			{"Pre-Continue Shticky Cats", preContdShtickyCats},
			{"Post-Continue Shticky Cats", postContdShtickyCats},
			{"Tutorial Completion", GameManager.Instance.gameplayData.tutorialIsDone},
			{"Doubled Stardust", doubledStardust},
			{"Pre-Continue Round Time (s)", preContdTime},
			{"Post-Continue Round Time (s)", postContdTime},
			{"Round Time (s)", totalTime}
		};

		return dict;
	}

	public override void SendParams()
	{
		RoundNumber++;
	}

	public override void Reset()
	{
		// Do nothing
	}

	public void AddCats(int c)
	{
		if (!continued)
			preContdCats += c;
		else
			postContdCats += c;
	}

	public void AddCatsLost(int c)
	{
		if (!continued)
			preContdCatsLost += c;
		else
			postContdCatsLost += c;
	}
	
	public void AddStars(int c)
	{
		if (!continued)
			preContdStars += c;
		else
			postContdStars += c;
	}

	public void AddStardust(int c)
    {
		if (!continued)
			preContdStardust += c;
		else
			postContdStardust += c;
	}

    /// <summary>
    /// Height overwrites rather than accumulates, so each half holds the last value reported while
    /// it was active; totalHeight adds the two.
    /// </summary>
    public void SetHeight(int h)
	{
        if (!continued)
            preContdHeight = h;
        else
            postContdHeight = h;
    }

	public void AddStickyCat(int c)
    {
        if (!continued)
            preContdShtickyCats += c;
        else
            postContdShtickyCats += c;
    }

    public void SetContinued(float time)
	{
		continued = true;
		// With roundStart 10 and a continue at 70, preContdTime becomes 60.
		preContdTime = time - roundStart;
	}

	public void SetPostContinuedTime(float time)
    {
		// Subtracting both roundStart and the pre-continue span leaves only the time after the
		// continue: with roundStart 10, preContdTime 60 and time 100, postContdTime is 30 and
		// totalTime is 90.
		postContdTime = time - preContdTime - roundStart;
    }

	public override string GetName()
	{
		return "Round Data";
	}
}
