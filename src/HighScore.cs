/*
 * Shows GameManager's high score, re-read every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    Text highScore;

    void Start()
    {
        highScore = GetComponent<Text>();
    }

    void Update()
    {
        highScore.text = GameManager.Instance.HighScore.ToString();
    }
}
