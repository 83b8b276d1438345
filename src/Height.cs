/*
 * Shows the round's tower height, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Height : MonoBehaviour
{
	Text display;

	void Start ()
	{
		display = GetComponent<Text>();
	}

	void Update ()
	{
		display.text = GameManager.Instance.roundData.totalHeight.ToString();
	}
}
