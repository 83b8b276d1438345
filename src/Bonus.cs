/*
 * Floating "+n"/"-n" popup text that drifts down the screen for half a second after ShowMe. A
 * clone flagged as copy is then destroyed, while the original is only hidden so it can be reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{
    public Color bonusColor;
    public Color malusColor;
    public bool copy;

    public Text Text
    {
        get
        {
            if (text == null)
            {
                text = GetComponent<Text>();
            }
            return text;
        }
    }
    private Text text;
    /// <summary>
    /// Vector3.zero works as the "not yet recorded" value, so the first ShowMe captures the placed
    /// position.
    /// </summary>
    public Vector3 startPos;
    private float startTime;

    public void ShowMe(float delay = 0f)
    {
        if (startPos == Vector3.zero)
        {
            startPos = transform.position;
        }
        else
        {
            // Each later show snaps back to that position before drifting again.
            transform.position = startPos;
        }
        startTime = Time.time;
        gameObject.SetActive(true);
    }

    void Update()
    {
        Vector3 newPos = transform.position;
        // Speed scales with screen height: a screen 800 px tall moves 50 × 2 = 100 units per
        // second.
        newPos.y -= 50 * (Screen.height / 400f) * Time.deltaTime;
        transform.position = newPos;
        // Half a second after ShowMe, the popup goes away.
        if(Time.time - startTime > .5f)
        {
            if (copy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }

        }
    }
}
