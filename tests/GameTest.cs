using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and empty saved progress, in a PlayerPrefs file of its own.
public abstract class GameTest
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json"));
	}

	protected GameTest()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
	}
}
