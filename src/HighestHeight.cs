/*
 * Shows the best height once at start, so later changes are not reflected.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighestHeight : MonoBehaviour
{
	int toBeDisplayed;
	Text highestHeight;

	void Start ()
	{
		highestHeight = GetComponent<Text>();

		toBeDisplayed = GameManager.Instance.BestHeight;
		highestHeight.text = toBeDisplayed.ToString();
	}
}
