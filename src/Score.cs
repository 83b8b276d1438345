/*
 * Shows one live number for the round: the cat count in Singleplayer (sandbox) rounds, or the
 * height otherwise. The matching label object is switched on and the other off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
	Text score;
	bool isSandbox;
	public GameObject Height;
	public GameObject Cats;
	
	void Start ()
	{
		score = GetComponent<Text>();
		// Decided once at start, so the round type is assumed not to change while this object
		// exists.
		isSandbox = GameManager.Instance.roundData.roundType == RoundType.Singleplayer;
		Height.SetActive(!isSandbox);
		Cats.SetActive(isSandbox);
	}

	void Update ()
	{
		if(isSandbox)
		{
			score.text = GameManager.Instance.roundData.totalScore.ToString();
		}
		else
		{
			score.text = GameManager.Instance.roundData.totalHeight.ToString();
		}
	}
}
