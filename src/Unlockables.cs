/*
 * Loads skin and item definitions from bundled JSON, maps their text fields to enums and indexes
 * them by key in static tables. Saved settings hold a state per key: no key means locked, 1 means
 * new and still to be bought, 2 means new and unlocked, and 3 means unlocked and seen. Initialize
 * must run first and rebuilds the unlocked tables from these states. Score changes then go through
 * CheckForNew, which flags and unlocks entries that cross their thresholds.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class Unlockable {

	public string key;
	public string name;
	public string blurb;
	[System.NonSerialized] public UnlockType unlockType;
	public string unlockTypeString;
	public int unlockValue;
	public bool isNew;

	public enum UnlockType {
		DEFAULT,
		BEST_HEIGHT,
		MOST_CATS,
		MOST_STARS,
		HIGHSCORE,
		TOTAL_CATS,
		TOTAL_STARS,
		STARDUST
	}

	/// <summary>
	/// An unknown string logs a warning and leaves the field at its default, DEFAULT, so the entry
	/// later counts as unlocked from the start.
	/// </summary>
	public static void Initialize ( Unlockable[] unlockables ) {
		foreach ( Unlockable unlockable in unlockables ) {
			switch (unlockable.unlockTypeString) {
			case "DEFAULT":
				unlockable.unlockType = UnlockType.DEFAULT;
				break;
			case "BEST_HEIGHT":
				unlockable.unlockType = UnlockType.BEST_HEIGHT;
				break;
			case "MOST_CATS":
				unlockable.unlockType = UnlockType.MOST_CATS;
				break;
			case "MOST_STARS":
				unlockable.unlockType = UnlockType.MOST_STARS;
				break;
			case "HIGHSCORE":
				unlockable.unlockType = UnlockType.HIGHSCORE;
				break;
			case "TOTAL_CATS":
				unlockable.unlockType = UnlockType.TOTAL_CATS;
				break;
			case "TOTAL_STARS":
				unlockable.unlockType = UnlockType.TOTAL_STARS;
				break;
			case "STARDUST":
				unlockable.unlockType = UnlockType.STARDUST;
				break;
			default:
				Debug.LogWarning("Unlockable unlockTypeString not valid.");
				break;
			}
		}
	}

}

[System.Serializable]
public class Item : Unlockable {

    [System.NonSerialized]
    public List<Type> types = new List<Type>();
    public string[] typeStrings;

    public enum Type {
        HAT,
        HELMET,
        DECO_CHEST,
        DECO_NECK,
        DECO_HEAD,
		DECO_BACK,
        MASK
    }
	
	/// <summary>
	/// Null input returns at once. Each type string adds its enum and unknown strings are skipped,
	/// then the item is indexed; Dictionary.Add throws on a repeated key, so a duplicate key in the
	/// data or a second call fails.
	/// </summary>
	public static void Initialize ( Item[] items ) {
		if ( items == null ) return;
		Unlockable.Initialize( items );

        foreach(Item item in items) {
            foreach (string type in item.typeStrings)
            {
                if (type == "HAT")
                {
                    item.types.Add(Type.HAT);
                }
                if (type == "HELMET")
                {
                    item.types.Add(Type.HELMET);
                }
                if (type == "DECO_CHEST")
                {
                    item.types.Add(Type.DECO_CHEST);
                }
                if (type == "DECO_NECK")
                {
                    item.types.Add(Type.DECO_NECK);
                }
                if (type == "DECO_HEAD")
                {
                    item.types.Add(Type.DECO_HEAD);
                }
                if (type == "DECO_BACK")
                {
                    item.types.Add(Type.DECO_BACK);
                }
                if (type == "MASK")
                {
                    item.types.Add(Type.MASK);
                }
            }
			Unlockables.AllItems.Add(item.key, item);
        }
		
	}
}

[System.Serializable]
public class CatSkin : Unlockable {

	[System.NonSerialized] public Color color;
	public string colorString;

	public enum Color {
		BLACK,
		CYAN,
		PURPLE,
		RED,
		BLUE,
		GREEN
	}

	/// <summary>
	/// Follows the same pattern for skins: an unknown color string logs a warning and leaves BLACK,
	/// the first enum value, and a duplicate key throws when it is indexed.
	/// </summary>
	public static void Initialize ( CatSkin[] skins ) {
		if ( skins == null ) return;
		Unlockable.Initialize( skins );
		foreach ( CatSkin skin in skins ) {
			switch (skin.colorString) {
			case "BLACK":
				skin.color = Color.BLACK;
				break;
			case "RED":
				skin.color = Color.RED;
				break;
			case "BLUE":
				skin.color = Color.BLUE;
				break;
			case "CYAN":
				skin.color = Color.CYAN;
				break;
			case "PURPLE":
				skin.color = Color.PURPLE;
				break;
			case "GREEN":
				skin.color = Color.GREEN;
				break;
			default:
				Debug.LogWarning("CatSkin colorString not valid.");
				break;
			}

			Unlockables.AllCatSkins.Add(skin.key, skin);
		}
	}
}

[System.Serializable]
public class Unlockables {

	//Entire parsable skin/item list
	public CatSkin[] skins;
	public Item[] items;

	//Entire skin/item list indexed by key
	public static Dictionary<string, CatSkin> AllCatSkins = new Dictionary<string, CatSkin>();
	public static Dictionary<string, Item> AllItems = new Dictionary<string, Item>();

	//Unlocked skin/item list indexed by key
	public static Dictionary<string, CatSkin> UnlockedCatSkins = new Dictionary<string, CatSkin>();
	public static SortedList<string, Item> UnlockedItems = new SortedList<string, Item>();
	
	public static SortedList<CatSkin.Color, List<Material>> CatMaterials = new SortedList<CatSkin.Color, List<Material>>();

	public static void Initialize () {
		// Guards against reloading, because a second pass would add the same keys again and throw.
		if ( AllCatSkins.Count <= 0 ) {
			// Every color needs a material list before Unlock runs, because Unlock indexes this
			// table by the skin's color.
			foreach ( CatSkin.Color color in System.Enum.GetValues(typeof(CatSkin.Color)) ) {
				CatMaterials.Add(color, new List<Material>());
			}

			TextAsset skinText = Resources.Load<TextAsset>("Text/Skins");
			TextAsset itemText = Resources.Load<TextAsset>("Text/Items");

			// Only skins is taken from the first file and only items from the second.
			Unlockables skinList = JsonUtility.FromJson<Unlockables>(skinText.ToString());
			Unlockables itemList = JsonUtility.FromJson<Unlockables>(itemText.ToString());

			CatSkin[] skins = skinList.skins;
			Item[] items = itemList.items;

			Item.Initialize(items);
			CatSkin.Initialize(skins);

			// Runs after both tables are filled, so default and saved unlocks can find their
			// entries.
			DictionaryInit(AllCatSkins);
			DictionaryInit(AllItems);
		}
	}

	/// <summary>
	/// Empties the unlocked tables and the material lists but keeps the color keys, then rebuilds
	/// everything from saved settings; the loaded definitions stay.
	/// </summary>
	public static void Reset () {
		UnlockedCatSkins.Clear();
		UnlockedItems.Clear();
		foreach ( List<Material> materialList in CatMaterials.Values ) {
			materialList.Clear();
		}
		DictionaryInit(AllCatSkins);
		DictionaryInit(AllItems);
	}

	public static void DictionaryInit ( System.Collections.IDictionary dictionary ) {
		foreach ( string key in dictionary.Keys ) {
			Unlockable unlockable = (Unlockable) dictionary[key];

			// DEFAULT entries are always unlocked, which also writes state 3 for them.
			if (unlockable.unlockType == Unlockable.UnlockType.DEFAULT) {
				Unlockables.Unlock(key);
			} else {
				if (PlayerPrefs.HasKey(key)) {
					int prefsVal = PlayerPrefs.GetInt(key);
					// For example, state 1 marks the entry new only, 2 marks it new and unlocked,
					// and 3 unlocks it only; a missing key leaves it locked.
					if ( prefsVal < 3 ) unlockable.isNew = true;
					if ( prefsVal > 1 ) {
						// Unlock writes 3, so the saved state is put back to keep a new entry new.
						Unlockables.Unlock(key);
						PlayerPrefs.SetInt(key, prefsVal);
					}
				}
			}
		}
	}

	/// <summary>
	/// Skins are searched before items, so a key in both returns the skin; an unknown key logs a
	/// warning and yields null.
	/// </summary>
	public static Unlockable Get (string key) {
		if (AllCatSkins.ContainsKey(key)) {
			return AllCatSkins[key];
		} else if (AllItems.ContainsKey(key)) {
			return AllItems[key];
		} else {
			Debug.LogWarning(key + " is not a valid unlockable key.");
			return null;
		}

	}

	public static bool GetUnlocked (string key) {
		if (UnlockedCatSkins.ContainsKey(key)) {
			return true;
		} else if (UnlockedItems.ContainsKey(key)) {
			return true;
		} else {
			return false;
		}
	}

	public static bool HasNew ( System.Collections.IDictionary dictionary ) {
		bool hasNew = false;
		foreach ( string key in dictionary.Keys ) {
			Unlockable unlockable = (Unlockable) dictionary[key];
			if (unlockable.isNew == true) {
				hasNew = true;
				break;
			}
		}
		return hasNew;
	}

	public static void Unlock (string key) {
		// Skins take priority, and a key that is already unlocked is not added twice; the skin's
		// material is loaded into its color's list.
		if ( !Unlockables.UnlockedCatSkins.ContainsKey(key) && AllCatSkins.ContainsKey(key) ) {
			CatSkin skin = AllCatSkins[key];
			UnlockedCatSkins.Add(key, skin);
			CatMaterials[skin.color].Add(Unlockables.Load(skin));
		} else if ( !Unlockables.UnlockedItems.ContainsKey(key) && AllItems.ContainsKey(key) ) {
			UnlockedItems.Add(key, AllItems[key]);
		}

		// Written for every key, even one in neither table, and it clears the saved new state; the
		// in-memory isNew flag is untouched.
		PlayerPrefs.SetInt(key, 3);
	}

	public static List<Unlockable> CheckForNew ( Unlockable.UnlockType type, int oldValue, int newValue ) {
		List<Unlockable> newUnlockables = new List<Unlockable>();
		// Only a rise counts; an equal or lower value returns an empty list.
		if (newValue > oldValue) {
			newUnlockables.AddRange( UnlockByScore(type, oldValue, newValue, AllCatSkins) );
			newUnlockables.AddRange( UnlockByScore(type, oldValue, newValue, AllItems) );
		}
		return newUnlockables;
	}
	
	private static List<Unlockable> UnlockByScore ( Unlockable.UnlockType type, int oldValue, int newValue, System.Collections.IDictionary dictionary ) {
		List<Unlockable> newUnlockables = new List<Unlockable>();
		foreach ( Unlockable un in dictionary.Values ) {
			// The check ignores oldValue: any entry of this type at or below newValue whose key is
			// unsaved qualifies, e.g. going from 40 to 60 picks thresholds 30 and 50 if neither
			// was saved before.
			if ( type == un.unlockType && newValue >= un.unlockValue && !PlayerPrefs.HasKey(un.key) ) {
				un.isNew = true;
				newUnlockables.Add(un);
				if (un.unlockType == Unlockable.UnlockType.STARDUST) {
					PlayerPrefs.SetInt(un.key, 1); // show us as new, still to be bought
				} else {
					// Unlock writes 3, so the 2 below must come after it to keep the entry marked
					// new.
					Unlockables.Unlock( un.key ); // only unlocks when the item appears to be new
					PlayerPrefs.SetInt(un.key, 2); // show us as new -> i.e. it was unlocked
				}
			}
		}
		return newUnlockables;
	}

	/// <summary>
	/// Assets are found by key, so resource file names must match the unlockable keys.
	/// </summary>
	public static Material Load ( CatSkin skin ) {
		return Resources.Load<Material>("MaterialResources/" + skin.key);
	}

	public static GameObject Load ( Item item ) {
		return Resources.Load<GameObject>("ItemResources/" + item.key);
	}

}
