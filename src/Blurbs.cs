/*
 * When the results text is enabled, it picks a random comment that fits the round's cat count and
 * hands that count to TotalScore as the tally target. The TotalScore found here then counts up
 * toward the same number.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Blurbs : MonoBehaviour
{
	Text display;
	TotalScore totalScore;

	string cats;
	string blurb;
	string message;
	int numCats;
	/// <summary>
	/// The declared sizes must match the number of initializers, or the code does not compile.
	/// Every {0} in an entry, even one used twice, is replaced with the cat count.
	/// </summary>
	string[] greatBlurbs =  new string[23] {
		"2 + 2 = way less than all {0} cats you stacked! Isn’t math fun?",
		"Stellar! {0} cats/10 - would stack again",
		"{0} cats means you're better than {0}% of your peers. We didn’t think someone could be that great.",
		"Your tower of {0} cats casts a shadow upon even the tallest of mountains.",
		"{0} is almost too many cats. Almost.",
		"With {0} cats stacked, you have built the cat tower that will pierce the heavens. Nice.",
		"You put in {0} space effort units and stacked {0} cats! AMEOWZING!",
		"{0} cats is enough to make a bridge over several Earth bodies of water! Nifty!",
		"Neat-o! You stacked {0} cats! That’s a tower to be proud of!",
		"{0} cats is definitely enough cats to found a primitive space colony. Nice.",
		"That’s a lot of cats, my dude. You gotta chill. {0} is almost too many.",
		"You reached for the stars and stacked {0} cats! Ameowzing!",
		"{0} cats…the ultimate cat tower. Nice.",
		"Whoa! {0} cats?! What did you name them all? I like Frank. He’s cat #100.",
		"!Increible! !Lo hiciste! !{0} gatos, eres el mejor!",
		"{0} cats?! You’ve reached a new CATegory of greatness!",
		"{0} cats?! Looks like cats as fur as the eye can see. Beautiful.",
		"Player for President! “I will stack {0} cats!” We’d vote for you.",
		"Whoa, man. {0} is sooooo many cats.",
		"Nobody can hear your {0} cats meow in space. But they enjoy being their own community.",
		"You’ve altered the world’s axis with {0} cats!",
		"Where did you even get {0} cats? Frankly, we’re impressed.",
		"BREAKING NEWS: {0} cats blot out the sun in pursuit of shooting stars. Now, the weather-"
	};

	string[] goodBlurbs =  new string[11] {
		"{0} cats is enough cats to make a skyscraper!",
		"{0} cats means you're better than {0} % of your peers. Keep trying!",
		"{0} cats! Keep it up, Rookie!",
		"{0} cats?! With enough practice you’ll be stacking cats like a real champ!",
		"{0} cats is pretty good, buddy.",
		"{0} cats is probably not enough cats to found a primitive space colony, but keep trying.",
		"Look what you’ve done. {0} cats might mean you have a hoarding problem.",
		"It’s raining cats and - cats! {0} cats!",
		"{0} cats. Great Effort. Good participation. A pleasure to have in class.",
		"With {0} cats, you’re well on your way to being a crazy cat person!",
		"Reach for the stars! You got close with {0} cats."
	};

	/// <summary>
	/// These lines and the awful ones have no {0}, so string.Format returns them unchanged.
	/// </summary>
	string[] badBlurbs =  new string[9] {
		"We’ll never reach the stars if you keep only stacking one cat.",
		"That’s an all-star cat! But you should probably stack more…",
		"Do you want an award for just showing up? Because you're not getting one for one cat.",
		"You had one job. And now there's only one cat. Thanks.",
		"That cat sure is lonely.",
		"One cat is better than no cats, but it’s not as good as more than one cat.",
		"The King is here, but he needs vassals. Stack more cats.",
		"We’re afraid one cat just won’t cut it, pal. Try harder!",
		"Roommates wanted for a Studio Apartment in Space."
	};

	string[] awfulBlurbs =  new string[11] {
		"No cats, no words.",
		"They can just stay on Earth… I guess…",
		"What a CATastrophe. Try again.",
		"That’s fine. You can just try again.",
		"Too busy taking a cat nap?",
		"That’s a lot of invisible cats! Good job!",
		"We can’t dream of cats if there are no cats to dream of.",
		"They never land. They just fall forever.",
		"Tap to throw. Try tapping on the box :)",
		"Look at the bright side! No kitty litter!",
		"Collect stars by building into them - try building a tower!"
	};

	void OnEnable()
	{
		display = GetComponent<Text>();
		// The count is read once per enable, so a later change to the round total is not shown
		// until the object is re-enabled.
		numCats = GameManager.Instance.roundData.totalScore;
		// The lookup runs only on the first enable, and the found TotalScore is reused after that.
		if (totalScore == null)
		{
			totalScore = FindObjectOfType<TotalScore>();
		}
		// Set before the tiers are chosen, so a negative count passes through unchanged here and
		// is only clamped for the message.
		totalScore.targetCatScore = numCats;

		// Tiers: 0 or less is awful (shown as 0), exactly 1 is bad, 2 to 99 is good, and 100 or
		// more is great. For example, 57 cats picks a good line, and 150 picks a great one.
		if (numCats <= 0)
		{
			numCats = 0;
			// The integer Random.Range excludes its upper bound, so the index always falls within
			// the array.
			blurb = awfulBlurbs[ UnityEngine.Random.Range(0, awfulBlurbs.Length)];

		}
		else if (numCats == 1)
		{
			blurb = badBlurbs[ UnityEngine.Random.Range(0, badBlurbs.Length)];
		}
		else if (numCats > 1 && numCats < 100)
		{
			blurb = goodBlurbs[ UnityEngine.Random.Range(0, goodBlurbs.Length)];
		}
		else
		{
			blurb = greatBlurbs[ UnityEngine.Random.Range(0, greatBlurbs.Length)];
		}


		message = string.Format(blurb, numCats.ToString());
		display.text = message;
	}


}
