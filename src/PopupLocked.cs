/*
 * Shows how a locked item is unlocked, using the Unlockable found through the clicked object's
 * UnlockMe key, and lets stardust items be bought. A confirmation popup shows only the price;
 * other popups describe the unlock condition for its type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupLocked : MonoBehaviour
{

    public Text text;
    public bool purchaseConfirmation;
    private Unlockable unlockable;

    public void ShowMe(GameObject obj)
    {
        unlockable = Unlockables.Get(obj.GetComponent<UnlockMe>().unlockableKey);
        string unlock = unlockable.unlockValue.ToString();
        // The confirmation text is only the unlock value, for example "500" for a 500-stardust
        // item.
        if (purchaseConfirmation)
        {
            //Popup where you can buy the cat with stardust.
            text.text = unlock;

        }
        else
        {
            string unlockDesc = "";
            switch (unlockable.unlockType)
            {
                case Unlockable.UnlockType.BEST_HEIGHT:
                    unlockDesc = "Reaching a max height of " + unlock;
                    break;
                case Unlockable.UnlockType.HIGHSCORE:
                    unlockDesc = "Reaching a highscore of " + unlock;
                    break;
                case Unlockable.UnlockType.MOST_CATS:
                    unlockDesc = "Getting at least " + unlock + " cats in one round";
                    break;
                case Unlockable.UnlockType.MOST_STARS:
                    unlockDesc = "Getting at least " + unlock + " stars in one round";
                    break;
                case Unlockable.UnlockType.TOTAL_CATS:
                    unlockDesc = "Stacking a total of " + unlock + " cats";
                    break;
                case Unlockable.UnlockType.TOTAL_STARS:
                    unlockDesc = "Catching a total of " + unlock + " stars";
                    break;
                case Unlockable.UnlockType.STARDUST:
                    unlockDesc = "Buying with " + unlock + " stardust";
                    break;
                default:
                    unlockDesc = "Who even knows?";
                    break;
            }

            text.text = unlockDesc;
        }
        transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses the Unlockable stored by the last ShowMe. Only stardust items can be bought; with too
    /// little stardust nothing changes and the popup stays open.
    /// </summary>
    public void Buy()
    {
        if (unlockable.unlockType == Unlockable.UnlockType.STARDUST)
        {
            if (GameManager.Instance.Stardust >= unlockable.unlockValue)
            {
                GameManager.Instance.Stardust -= unlockable.unlockValue;
                Unlockables.Unlock(unlockable.key);
                // The item is hidden only after the stardust is spent and the key unlocked.
                gameObject.GetComponent<Grow>().HideMe(true);

            }
        }
    }
}
