/*
 * Fills and opens a detail popup for an unlocked item. The item's Unlockable is found through the
 * UnlockMe under the clicked object's parent, and its sprite comes from the clicked object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupUnlocked : MonoBehaviour
{

    public bool isCat;
    public Image image;
    public Text itemName, unlockedText, blurb;
    private Unlockable unlockable;

    public void SetSprite(Sprite sprite)
    {
        // A null sprite leaves the previous image in place.
        if (sprite != null)
        {
            image.sprite = sprite;
        }
    }

    public void ShowMe(GameObject obj)
    {
        // The search includes inactive children and the parent itself.
        unlockable = Unlockables.Get(obj.transform.parent.GetComponentInChildren<UnlockMe>(true).unlockableKey);
        SetSprite(obj.GetComponent<Image>().sprite);
        itemName.text = unlockable.name;
        blurb.text = unlockable.blurb;

        string unlockedTextContent;

        if (unlockable.unlockType == Unlockable.UnlockType.DEFAULT)
        {
            unlockedTextContent = "Starter cat";
        }
        else
        {
            unlockedTextContent = unlockable.unlockTypeString + ": " + unlockable.unlockValue;
        }
        // Underscores in the type label become spaces, so "A_B: 10" shows as "A B: 10".
        unlockedTextContent = unlockedTextContent.Replace('_', ' ');
        unlockedText.text = unlockedTextContent;
        gameObject.SetActive(true);
    }

}
