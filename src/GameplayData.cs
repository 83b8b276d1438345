/*
 * Holds save-wide gameplay counters and turns them into an analytics event dictionary. firstTime
 * is derived from starts, so it stays true until starts exceeds one; playtime is Unity's real time
 * since startup, and the round count is read from RoundData's shared static counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayData : AnalyticsBase
{
	// Gameplay is time spent with this save file
	//the data doesn't reset when we log-in so, this is called at the first log in only
	
	public int starts = 0; //was Login
	public int tutorialIsDone = 0;

	public bool firstTime
    {
		get { return starts <= 1; }
	}

    public float playtime
    {
		get { return Time.realtimeSinceStartup; }
	}

	public override Dictionary<string, object> GenerateEventDict()
	{
		 Dictionary<string, object> dict = new Dictionary<string, object>
		{
			{"First Time", firstTime},
			{"Starts", starts},
			{"Tutorial Completion", tutorialIsDone},
			{"Play Time (in second)", playtime},
			{"Rounds", RoundData.RoundNumber},
		};

		return dict;
	}

	public override void Reset()
	{
		starts = 0;
		tutorialIsDone = 0;
	}

	public override string GetName()
	{
		return "Gameplay Data";
	}
}
