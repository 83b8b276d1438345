/*
 * Sits on the root of a scene's UI canvas; each scene has its own, reached through Instance. It
 * turns the loading screen, the results panel and the new-unlock popup on, places star collect
 * animations on the canvas and plays one-shot UI sounds. ShowResults opens the results once per
 * round end, after its delay; Continue closes them, resumes play and lets a later round end show
 * them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public static bool newDecoClicked = false;

    public GameObject BlockInput;
    public GameObject loadingScreen;
    public GameObject resultsPanel;
    public GameObject newUnlockPopup;
    public Text newUnlockText;

    AudioSource audioSource;
    bool resultsShown = false;

    void Awake ()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void ShowLoadingScreen (bool show)
    {
        loadingScreen.SetActive(show);
    }

    public void ShowResults (float delay)
    {
        // The Timer calls this every frame while it is at zero, so only the first call counts.
        if (!resultsShown)
        {
            resultsShown = true;
            Invoke("OpenResults", delay);
        }
    }

    void OpenResults ()
    {
        // Lets TotalScore tally again from its OnEnable, also after a continue.
        TotalScore.isScoreDone = false;
        resultsPanel.SetActive(true);
    }

    public void Continue ()
    {
        resultsPanel.SetActive(false);
        Time.timeScale = 1;
        resultsShown = false;
    }

    public void StarCollect (StarCollectAnim anim, Vector3 position)
    {
        // The copy is made at the star's screen point, so its OnEnable starts the flight from there.
        StarCollectAnim copy = Instantiate(anim, Camera.main.WorldToScreenPoint(position), Quaternion.identity);
        copy.transform.SetParent(transform, true);
    }

    public void ShowNewUnlocks (Unlockable[] unlocks)
    {
        string names = unlocks[0].name;
        for (int i = 1; i < unlocks.Length; i++)
        {
            names += "\n" + unlocks[i].name;
        }
        newUnlockText.text = names;

        // The collection opens scrolled to the first new entry.
        CollectiblesUI.targetKey = unlocks[0].key;
        newUnlockPopup.SetActive(true);
    }

    public void PlaySFX (AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
