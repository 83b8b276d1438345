/*
 * Starts the game as the engine would: loads the first scene, then takes the player's commands from
 * standard input, one a line, until the input ends; then the game quits.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Host.Command(line);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}
		EngineHost.Quit();
	}
}
