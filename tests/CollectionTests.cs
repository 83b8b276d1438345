/*
 * The tests drive the collection screen through the host's commands and then read UI state and
 * saved PlayerPrefs values. Unlock thresholds, prices and saved flags are checked through their
 * visible effect on the screen and on Unlockables.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The collection and shop, hats on cats, and the unlock rules of Unlockables.
public class CollectionTests : GameTest
{
	[Fact]
	public void TheCollectionShowsPricesHowToUnlockAndSellsForStardust()
	{
		// Raising the best star count from 0 to 5 before the scene loads unlocks skin_blue_spots.
		// That new unlock is why CatsNew is shown and why its UnlockedHow reads "MOST STARS: 5"
		// below.
		Unlockables.CheckForNew(Unlockable.UnlockType.MOST_STARS, 0, 5);
		StartGame();
		// 250 stardust covers the 200 price of skin_cyan_socks, so its Buy button is interactable;
		// after the purchase, 250 - 200 leaves the 50 checked below.
		Game.Stardust = 250;
		Do("click CollectionButton", "wait 0.1");
		Assert.Empty(EngineHost.Errors.Select(e => e.ToString()));
		Assert.True(Named("CatsNew").activeSelf);
		Assert.False(Named("ItemsNew").activeSelf);
		Assert.Equal("200", TextOf("Price:skin_cyan_socks"));
		// The starter skin is unlocked from the start, so it has no lock to show.
		Assert.False(Named("Lock:skin_red_default").activeSelf);
		Assert.True(Named("Buy:skin_cyan_socks").GetComponent<Button>().interactable);

		Do("click Lock:skin_red_stripes");
		Assert.Equal("Getting at least 20 cats in one round", TextOf("LockedText"));
		Do("click LockedClose", "click Picture:skin_red_default");
		Assert.Equal("Ember", TextOf("UnlockedName"));
		Assert.Equal("Starter cat", TextOf("UnlockedHow"));
		Do("click UnlockedClose", "click Picture:skin_blue_spots");
		Assert.Equal("MOST STARS: 5", TextOf("UnlockedHow"));

		Do("click Buy:skin_cyan_socks");
		Assert.Equal("200", TextOf("BuyText"));
		Do("click BuyConfirm", "wait 0.2");
		Assert.Equal(50, Game.Stardust);
		Assert.True(Unlockables.GetUnlocked("skin_cyan_socks"));
		Assert.False(Named("BuyPopup").activeSelf);
		Assert.False(Named("Lock:skin_cyan_socks").activeSelf);
		// A bought skin joins the material list of its colour at once, so later throws can use it.
		Assert.Contains(Unlockables.CatMaterials[CatSkin.Color.CYAN], m => m.name == "skin_cyan_socks");

		Quaternion turned = Named("Model3D").transform.rotation;
		// Moving the scroll content up shows that the scroll arrow is hidden and that the preview
		// model keeps turning over the 0.1 s wait.
		Named("CatsViewContent").transform.position += Vector3.up;
		Do("wait 0.1");
		Assert.False(Named("CollectionsArrow").activeSelf);
		Assert.NotEqual(turned, Named("Model3D").transform.rotation);

		Do("click ItemsTabButton");
		Assert.True(Named("ItemsView").activeSelf);
		Assert.False(Named("CatsView").activeSelf);
		Assert.True(Named("CatsTabButton").activeSelf);
		Assert.False(Named("ItemsTabButton").activeSelf);
		// After switching, the ItemsTab object sits at child index 1 of CollectiblesUI.
		Assert.Equal("ItemsTab", Named("CollectiblesUI").transform.GetChild(1).name);
		Do("wait 0.1");
		Assert.False(Named("Buy:gh_christmas_hat").GetComponent<Button>().interactable);
	}

	[Fact]
	public void ScoresUnlockOnceAndSavedStatesComeBack()
	{
		Assert.False(Unlockables.GetUnlocked("skin_red_stripes"));
		// No MOST_CATS threshold lies in the range from 0 to 9, so nothing unlocks.
		Assert.Empty(Unlockables.CheckForNew(Unlockable.UnlockType.MOST_CATS, 0, 9));
		// Going from 9 to 25 passes the threshold of 20 shown in the lock text above, so both the
		// skin and the beanie unlock, in this order.
		string[] unlocked = Unlockables.CheckForNew(Unlockable.UnlockType.MOST_CATS, 9, 25).Select(u => u.key).ToArray();
		Assert.Equal(new[] { "skin_red_stripes", "gh_beanie" }, unlocked);
		Assert.True(Unlockables.GetUnlocked("skin_red_stripes") && Unlockables.Get("skin_red_stripes").isNew);
		// A saved value of 2 means unlocked and new.
		Assert.Equal(2, PlayerPrefs.GetInt("skin_red_stripes"));
		// Keys that are already unlocked are not reported again, so this range yields nothing.
		Assert.Empty(Unlockables.CheckForNew(Unlockable.UnlockType.MOST_CATS, 25, 30));

		// Saved values are read back by Reset: 2 gives unlocked and new, 1 gives locked but new, 3
		// gives unlocked and seen, and an absent key gives locked. The in-memory isNew = false
		// below is overwritten by the saved 2.
		PlayerPrefs.SetInt("skin_blue_spots", 1);
		PlayerPrefs.SetInt("skin_green_tabby", 3);
		Unlockables.Get("skin_red_stripes").isNew = false;
		Unlockables.Reset();
		Assert.True(Unlockables.GetUnlocked("skin_red_stripes") && Unlockables.Get("skin_red_stripes").isNew);
		Assert.True(!Unlockables.GetUnlocked("skin_blue_spots") && Unlockables.Get("skin_blue_spots").isNew);
		Assert.True(Unlockables.GetUnlocked("skin_green_tabby") && !Unlockables.Get("skin_green_tabby").isNew);
		Assert.False(Unlockables.GetUnlocked("skin_purple_comet"));
		Assert.All(Unlockables.CatMaterials.Values, list => Assert.NotEmpty(list));
	}

	[Fact]
	public void HalfTheCatsWearAnUnlockedItemOnItsMountPoint()
	{
		Unlockables.Unlock("gh_cap");
		Unlockables.Unlock("gh_stache");
		StartGame();
		PastTutorial();
		for (int i = 0; i < 20; i++) Do("tap 540 960");
		Do("wait 0.1");
		// This counts mount points that hold an item, not cats; the 5 to 16 range leaves room for
		// the random choice, which GameTest seeds with 1.
		ItemMountPoint[] worn = Cats().SelectMany(c => c.GetComponentsInChildren<ItemMountPoint>()).Where(m => m.transform.childCount > 0).ToArray();
		Assert.InRange(worn.Length, 5, 16);
		// A hat mount gets the cap and every other mount gets the stache, since only these two
		// items are unlocked.
		Assert.All(worn, m => Assert.Equal(m.type == Item.Type.HAT ? "gh_cap(Clone)" : "gh_stache(Clone)", m.transform.GetChild(0).name));
		Assert.Contains(worn, m => m.type == Item.Type.MASK);
		Transform cap = worn.First(m => m.type == Item.Type.HAT).transform.GetChild(0);
		// The cap is placed with a scale of 0.7 and a small backward offset on its mount.
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), cap.localScale);
		Assert.Equal(new Vector3(0, 0, -0.0015f), cap.localPosition);
	}
}
