/*
 * Shows the round's cat total, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cats : MonoBehaviour
{
	Text display;

	void Start ()
	{
		display = GetComponent<Text>();
	}

	void Update ()
	{
		display.text = GameManager.Instance.roundData.totalScore.ToString();
	}
}
