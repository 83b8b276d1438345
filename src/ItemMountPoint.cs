/*
 * Holds one cosmetic slot on a cat, identified by its Item.Type. AttachItem clears the existing
 * children and instantiates the prefab that Unlockables.Load returns for the item. It then parents
 * the copy here, zeroes its local position and rotation, sets a unit scale, and applies per-item
 * offsets chosen by the instantiated object's name.
 */
using UnityEngine;

public class ItemMountPoint : MonoBehaviour
{
    public Item.Type type;

    public void Clear()
    {
        // For all childs in gameobject, destroy them
        foreach (Transform t in transform)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old child is still
            // present while the new item is added.
            Destroy(t.gameObject);
        }
    }

    public void AttachItem(Item unlockedItem)
    {
        // First clears all of the child objects in the game object
        Clear();

        // Instantiates the item, attaches it to the gameobject and moves it into position
        GameObject item = Instantiate(Unlockables.Load(unlockedItem));
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;

        // Instantiate appends "(Clone)" to the prefab name, so each check includes it; an item
        // with no matching branch keeps the default zeroed placement.
        if (item.name.CompareTo("gh_sombrero(Clone)") == 0)
        {
            item.transform.localPosition = new Vector3(-0.00076f, 0, -0.0098f);
            item.transform.localRotation = Quaternion.Euler(87.08952f, 356.8401f, 353.3f);
            item.transform.localScale = new Vector3(0.5f, 0.7f, 0.5f);
        }

        else if (item.name.CompareTo("gh_crown(Clone)") == 0)
        {
            item.transform.localRotation = Quaternion.Euler(90, 0, 0);
            item.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else if (item.name.CompareTo("gh_stache(Clone)") == 0)
        {
            item.transform.localRotation = Quaternion.Euler(90, 0, 0);
            item.transform.localPosition = new Vector3(0.00063f, 0, -0.003f);
            item.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
        else if (item.name.CompareTo("gh_cap(Clone)") == 0)
        {
            item.transform.localRotation = Quaternion.Euler(90, 0, 0);
            item.transform.localPosition = new Vector3(0, 0, -0.0015f);
            item.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else if (item.name.CompareTo("gh_christmas_hat(Clone)") == 0)
        {
            item.transform.localRotation = Quaternion.Euler(90, 0, 0);
            item.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else if (item.name.CompareTo("gh_beanie(Clone)") == 0)
        {
            item.transform.localRotation = Quaternion.Euler(85.4836f, 180, 180);
            item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            item.transform.localPosition = new Vector3(0, -0.0007f, -0.0008f);
        }
    }
}
