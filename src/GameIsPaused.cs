/*
 * Sets the shared pause flag from the name of the object being enabled. "Menu" pauses, "Settings
 * Menu" clears the flag, and Resume clears it too.
 */
using UnityEngine;

public class GameIsPaused : MonoBehaviour
{
    int bill = 0;

    void OnEnable()
    {
       
        // Objects with any other name leave the flag untouched.
        if (this.gameObject.name == "Menu")
        {
            GameManager.Instance.scoreData.gameIsPaused = 1;
        }
        else if (this.gameObject.name == "Settings Menu")
        {
            GameManager.Instance.scoreData.gameIsPaused = 0;
        }
    }

    public void Resume()
    {
        GameManager.Instance.scoreData.gameIsPaused = 0;
    }
}
