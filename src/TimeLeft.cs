/*
 * Copies the Timer's text into this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeLeft : MonoBehaviour
{
    Text display;
    Text time;

    void Start()
    {
        display = GetComponent<Text>();
        // Passing true also finds a Timer on an inactive object.
        time = UIManager.Instance.GetComponentInChildren<Timer>(true).timerText;
    }

    void Update()
    {
        display.text = time.text;
    }
}
