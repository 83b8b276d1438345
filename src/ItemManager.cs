/*
 * On start, collects every ItemMountPoint among this object's children and, if any items are
 * unlocked, gives the object a random cosmetic half the time. AttachItem hands the item to every
 * mount point whose type matches, so mount points that share a type each get their own copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour
{
    // Item string for holding item names
    // 3x GameObjects for three possible equipable items
    // Category that the item belongs
    // Have a MountPoint script to attach to components
    public List<ItemMountPoint> mountPoints = new List<ItemMountPoint>();

    void Start()
    {
        // We want to find all possible item mount points in this object
        foreach (ItemMountPoint i in GetComponentsInChildren<ItemMountPoint>())
        {
            mountPoints.Add(i);
        }
        AttachmentSetUp();
    }

    public void AttachItem(Item item, Item.Type type)
    {
        // We want to loop through the mountpoints.
        // When we find a mount point with the corresponding type,
        // we want to attach that item.
        foreach (ItemMountPoint p in mountPoints)
        {
            if (p.type == type)
            {
                p.AttachItem(item);
                Debug.LogWarning(item.name);
            }
        }
    }

    void AttachmentSetUp()
    {
        if (Unlockables.UnlockedItems.Count > 0)
        {
            if (Random.Range(0f, 1f) > 0.5f)
            {
                // Picks an unlocked item at random, then one of the types it supports; the integer
                // Random.Range excludes its upper bound, so both indexes stay in range.
                Item item = Unlockables.UnlockedItems.Values[Random.Range(0, Unlockables.UnlockedItems.Count)];
                AttachItem(item, item.types[Random.Range(0, item.types.Count)]);
            }
        }
    }
}
