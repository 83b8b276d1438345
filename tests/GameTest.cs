using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and empty saved progress, in a PlayerPrefs file of its own,
// and plays through the example's host and scenes as a player would.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();

	static GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json"));
	}

	protected GameTest()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		Unlockables.Initialize();
		Unlockables.Reset();
		foreach (Unlockable u in Unlockables.AllCatSkins.Values.Cast<Unlockable>().Concat(Unlockables.AllItems.Values)) u.isNew = false;
		CollectiblesUI.targetKey = null;
		UnityEngine.Random.InitState(1);
		Console.SetOut(log);
	}

	// No script threw along the way (the engine would only have logged it).
	public void Dispose()
	{
		Assert.Empty(EngineHost.Errors.Select(e => e.ToString()));
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Command(command);
	}

	// The intro's eight taps: the Game scene is loaded and has run its first frame.
	protected static void StartGame()
	{
		Host.Start();
		for (int i = 0; i < 8; i++) Do("tap 10 10");
		Do("wait 0.1");
	}

	// The tutorial throw and swipe: taps throw cats from now on.
	protected static void PastTutorial()
	{
		Do("click Throw", "land", "drag 100 900 700 900");
	}

	protected static GameManager Game { get { return GameManager.Instance; } }

	// An object of the scene by name, active or not.
	protected static GameObject Named(string name)
	{
		return ((GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject))).Last(g => g.name == name);
	}

	protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }

	protected static GameObject[] Cats()
	{
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.CompareTag("Cat")).ToArray();
	}
}
