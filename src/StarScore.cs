/*
 * Shows the round's star count, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarScore : MonoBehaviour
{
    Text starScore;

    void Start ()
    {
        starScore = GetComponent<Text>();
    }

    void Update ()
    {
	    starScore.text = GameManager.Instance.roundData.totalStars.ToString();
	}
}
