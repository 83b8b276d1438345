/*
 * Switches the collectibles panel between the cats tab and the items tab, and can scroll to one
 * unlockable named by the static targetKey. Awake finds the matching UnlockMe under the parent,
 * picks the view by whether the key is in AllItems, and shows that tab. Half a second later,
 * ScrollTo computes a normalized target that Update eases toward. targetKey is cleared after one
 * use, so only the next panel to wake sees it. ShowItems keeps the tab order, the tab sprites, the
 * buttons and the views in step.
 */
using UnityEngine;
using UnityEngine.UI;


public class CollectiblesUI : MonoBehaviour
{
	public GameObject catsTab;
	public GameObject itemsTab;

	public GameObject catsView;
	public GameObject itemsView;

	public GameObject catsNewDeco;
	public GameObject itemsNewDeco;

	private Button catsButton;
	private Button itemsButton;

	public static string targetKey = null;
	private bool isTargetItem;
	private RectTransform targetUnlockable;
	private ScrollRect scroll;
	/// <summary>
	/// -1 means no scroll is pending; Update ignores scrolling until ScrollTo sets a value.
	/// </summary>
	private float targetPos = -1;

	void Awake()
	{
		catsButton = catsTab.GetComponentInChildren<Button>(true);
		itemsButton = itemsTab.GetComponentInChildren<Button>(true);
		if(targetKey != null)
		{
			foreach(UnlockMe unlockMe in gameObject.transform.parent.GetComponentsInChildren<UnlockMe>(true))
			{
				if(targetKey == unlockMe.unlockableKey)
				{
					isTargetItem = Unlockables.AllItems.ContainsKey(unlockMe.unlockableKey);
					targetUnlockable = (RectTransform)unlockMe.transform.parent;

					GameObject view = isTargetItem? itemsView : catsView;
					scroll = view.GetComponent<ScrollRect>();

					ShowItems(isTargetItem);
					this.Invoke("ScrollTo", 0.5f);

					break;
				}
			}
			targetKey = null;
		}
		CheckForNew();
	}

	private void ScrollTo()
	{
		// Anchored y grows more negative further down, so negating it gives the distance from the
		// top of the content.
		targetPos = -1*targetUnlockable.anchoredPosition.y;
		if(targetPos > scroll.content.rect.height/2) //if not in the top half
		{
			targetPos += targetUnlockable.rect.height/2;
		}
		else //if in the top half
		{
			targetPos -= targetUnlockable.rect.height/2;
		}
		// Converts the distance to a verticalNormalizedPosition, where 1 is the top. With content
		// 1000 high, an entry 100 high at 200 from the top gives 150, then 1 - 0.15 = 0.85.
		targetPos = 1 - targetPos/scroll.content.rect.height;
	}

	private void Update()
	{
		if(targetPos != -1)
		{
			if(Mathf.Abs(scroll.verticalNormalizedPosition - targetPos) > 0.001f)
			{
				// Moves at most 0.03 per frame and stops once within 0.001 of the target.
				scroll.verticalNormalizedPosition = Mathf.MoveTowards(scroll.verticalNormalizedPosition, targetPos, 0.03f);
			}
			else
			{
				targetPos = -1;
			}
		}
	}

	public void CheckForNew()
	{
		catsNewDeco.SetActive(Unlockables.HasNew(Unlockables.AllCatSkins));
		itemsNewDeco.SetActive(Unlockables.HasNew(Unlockables.AllItems));
	}

	public void ShowItems(bool items)
	{
		GameObject back;
		GameObject front;

		if(items)
		{
			back = catsTab;
			front = itemsTab;
		}
		else
		{
			back = itemsTab;
			front = catsTab;
		}

		// The sprites are swapped only when the order actually changes, so each sprite stays with
		// its position in the order.
		if(this.transform.GetChild(0).gameObject != back) //if the tab order changes
		{
			Sprite temp = catsTab.GetComponent<Image>().sprite;
			Sprite temp2 = itemsTab.GetComponent<Image>().sprite;
			catsTab.GetComponent<Image>().sprite = temp2;
			itemsTab.GetComponent<Image>().sprite = temp;
		}

		back.transform.SetAsFirstSibling();
		front.transform.SetAsLastSibling();

		// Each tab's button is shown only while the other tab is in front.
		this.catsButton.gameObject.SetActive(items);
		this.itemsButton.gameObject.SetActive(!items);

		this.catsView.SetActive(!items);
		this.itemsView.SetActive(items);
	}
}
