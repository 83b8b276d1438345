/*
 * Shows GameManager's TotalCats once at Start; it isn't refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalCats : MonoBehaviour
{
	Text totalCats;

	void Start ()
	{
		totalCats = GetComponent<Text>();
		totalCats.text = GameManager.Instance.TotalCats.ToString();
	}
}
