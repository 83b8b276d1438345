/*
 * Holds global difficulty tuning in static fields of two nested structs, Stars and Time, so other
 * scripts read it without an instance. Init selects the active preset by calling OptionThree. Each
 * Option method overwrites every field, so calling a different one later replaces the whole set.
 * Time values are whole seconds, and malus is stored as a negative number so KillCats can pass it
 * straight to the timer's bonus call.
 */
using UnityEngine;

public class GameVars : MonoBehaviour {

	public struct Stars{
		public static float maxDensity;
		public static float minDensity;
		public static float densityIncrement;
		public static float heightIncrement; //max height between star spawn
	}

	/// <summary>
	/// Inside GameVars, this nested Time hides UnityEngine.Time, so any code in this class that
	/// needs the engine clock must name it in full.
	/// </summary>
	public struct Time{
		public static int startTime;
		public static int malus; // time penality after a kill
		public static int maxBonus; //max bonus time per cat (for the neekly goal)
		public static int minBonus; //min bonus time per cat (for the hourly goal)
		public static int bonusIncrement; //bonus time decrease each time the cat flies higher than an increment height (for the hourly goal)
		public static float heightIncrement; // increment to decrease the time bonus
	}

	public static void Init(){
		OptionThree ();
	}

	//Easy option: play for a minute, a cat killed gives a 10 seconds malus, 30 second bonus,
	public static void OptionOne(){
		Time.startTime = 60;
		Time.malus = -10;
		Time.maxBonus = 30;
		Time.minBonus = 30;
		Time.bonusIncrement = 0;
		Time.heightIncrement = 5;
		
		//Stars
		Stars.maxDensity = 0.5f;
		Stars.minDensity = 0.5f;
		Stars.densityIncrement = 0;
		Stars.heightIncrement = 5;
	}
	//Medium option: play for a minut, a cat killed gives a 20 seconds malus, 30 second bonus
	public static void OptionTwo(){
		Time.startTime = 60;
		Time.malus = -20;
		Time.maxBonus = 30;
		Time.minBonus = 20;
		Time.bonusIncrement = 5;
		Time.heightIncrement = 5;
		
		//Stars
		Stars.maxDensity = 1;
		Stars.minDensity = 0.8f;
		Stars.densityIncrement = 0.05f;
		Stars.heightIncrement = 5;
	}
	//Hard option: play for 2 min, a cat killed gives a 1 second malus, 20 seconds bonus
	public static void OptionThree(){
		Time.startTime = 120;
		Time.malus = -1;
		Time.maxBonus = 20;
		Time.minBonus = 20;
		Time.bonusIncrement = 0;
		Time.heightIncrement = 5;
		
		//Stars
		Stars.maxDensity = 1;
		Stars.minDensity = 0.5f;
		Stars.densityIncrement = 0.05f;
		Stars.heightIncrement = 5;
	}
}
