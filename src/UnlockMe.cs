/*
 * Runs one shop entry: shows its price, hides itself once unlocked, enables buying only with
 * enough stardust, and clears its new marker on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockMe : MonoBehaviour {

	public string unlockableKey;
	private Unlockable unlockable;

	public GameObject newDeco;
	public Button buyButton;
	public Text unlockValueText;

	CollectiblesUI collectiblesUI;

	void Start () {
		unlockable = Unlockables.Get(unlockableKey);
		unlockValueText.text = unlockable.unlockValue.ToString(); 
		buyButton.GetComponentInChildren<Text>().text = unlockable.unlockValue.ToString();
		collectiblesUI = FindObjectOfType<CollectiblesUI>();
		// Runs the state check once now so the first frame already shows the right button and
		// marker.
		Update();
	}

	public void RemoveNew(){
		unlockable.isNew = false;
		if (Unlockables.GetUnlocked(unlockableKey)) {
			PlayerPrefs.SetInt(unlockableKey, 3);
		}
		else {
			// Deleting the key lets the score check flag this entry as new again later, because
			// that check only picks keys absent from saved settings.
			PlayerPrefs.DeleteKey(unlockableKey);
		}
		newDeco.SetActive(false);
		collectiblesUI.CheckForNew();
	}

	void Update () {
		if (Unlockables.GetUnlocked(unlockableKey)) {
			gameObject.SetActive(false);
		}
		if (unlockable.unlockType == Unlockable.UnlockType.STARDUST) {
			if (unlockable.unlockValue > GameManager.Instance.Stardust) {
				buyButton.transform.SetAsFirstSibling();
				buyButton.interactable = false;
				unlockable.isNew = false;
			} else {
				buyButton.transform.SetAsLastSibling();
				buyButton.interactable = true;
			}
		}
		newDeco.SetActive(unlockable.isNew);
	}

}
