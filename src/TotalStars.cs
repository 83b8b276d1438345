/*
 * Shows GameManager's lifetime star total once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalStars : MonoBehaviour
{
	Text totalStars;

	void Start ()
	{
		totalStars = GetComponent<Text>();
		totalStars.text = GameManager.Instance.TotalStars.ToString();
	}
}
