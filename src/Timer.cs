/*
 * Counts the round clock down, formats it as m:ss, and calls for results once it reaches 0.
 * TimeBonus adds or removes time, shows a coloured popup, and starts a two-stage grow/shrink
 * effect. That effect replaces the low-time flashing until the scale is back to where it started.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
    Bonus bonusUI;
    public Text timerText;
    [System.NonSerialized]
    public float time;

    float effectScale = 1.25f;
    float lerp;
    int starBonusEffectStage;

    Vector3 startingScale;
    Vector3 targetScale;

    AudioSource audio;

    // Use this for initialization
    void Start () 
    {
        // In Singleplayer rounds the parent is hidden, but setup below still runs.
        if (GameManager.Instance.roundData.roundType == RoundType.Singleplayer)
        {
            transform.parent.gameObject.SetActive(false);
        }
        audio = GetComponent<AudioSource>();

        timerText = GetComponent<Text>();
        bonusUI = GetComponentInChildren<Bonus>(true);
        time = GameVars.Time.startTime;
        startingScale = gameObject.transform.localScale;
        targetScale = startingScale * effectScale;
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch (starBonusEffectStage)
        {
            case 1:
                // Stage 1 eases the text up to 1.25× scale and toward white, then stage 2 eases
                // back to the starting scale and black.
                if ((targetScale - gameObject.transform.localScale).magnitude < .1f)
                {
                    lerp = 0;
                    starBonusEffectStage = 2;
                }
                else
                {
                    lerp += .01f;
                    timerText.color = Color.Lerp(timerText.color, Color.white, lerp);
                    gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, targetScale, lerp);
                }
                break;

            case 2:
                if ((startingScale - gameObject.transform.localScale).magnitude < .1f)
                {
                    lerp = 0;
                    starBonusEffectStage = 0;
                }
                else
                {
                    lerp += .01f;
                    timerText.color = Color.Lerp(timerText.color, Color.black, lerp);
                    gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, startingScale, lerp);
                }
                break;
            case 0:
            default:
                // The cast and the rounding differ only when the fractional part is above one
                // half. At 12.7 s, 12 ≠ 13, so the text flashes white with a tick sound. At 12.3
                // s, both are 12, so it stays black.
                if (time < 20 && (int)time != Mathf.RoundToInt(time))
                {
                    if (!audio.isPlaying)
                    {
                        audio.Play();
                    }
                    timerText.color = Color.white;
                }
                else
                {
                    timerText.color = Color.black;
                }
                break;
        }

        // At exactly 0, ShowResults is requested on every frame until something stops this
        // component.
        if (time == 0)
        {
            UIManager.Instance.ShowResults(1f);
        }
        else
        {
            // The clock only runs once the tutorial value is above 1.
            if (GameManager.Instance.gameplayData.tutorialIsDone > 1)
                time -= 1.0f * Time.deltaTime;

            // Timer should not go below zero, regardless of bonus.
            time = Mathf.Clamp(time, 0, time);

            // For example, 75.4 s gives "1" and "15", shown as "1:15". For 45 s, minutes is "0"
            // and is dropped, giving ":45".
            string minutes = Mathf.Floor(time / 60).ToString();
            string seconds = (Mathf.Floor(time % 60)).ToString("00");
            minutes = (minutes == "0") ? string.Empty : minutes;
            timerText.text = minutes + ":" + seconds;
        }
	}

    public void ResetTimers()
    {
        time = GameVars.Time.startTime;
    }

    public void TimeBonus(int amt)
    {
        if (amt == -1)
        {
            // -1 requests a penalty of 10 s for each started minute left. For example, with 130 s
            // left, (2 + 1) × -10 = -30.
            amt = ((int)time / 60 + 1) * -10;
        }
        // The bonus effect starts even when the amount is negative.
        starBonusEffectStage = 1;
        time += amt;
        Bonus useBonus = bonusUI;
        // If the popup is already showing, a self-destroying clone is used so both stay visible.
        if (bonusUI.gameObject.activeInHierarchy)
        {
            useBonus = Instantiate(bonusUI);
            useBonus.startPos = bonusUI.startPos;
            useBonus.transform.SetParent(transform, false);
            useBonus.copy = true;
        }
        // Negatives already carry their sign, positives get a "+", and the colour is set to match.
        useBonus.Text.text = amt < 0 ? amt.ToString() : "+" + amt;
        useBonus.Text.color = amt < 0 ? bonusUI.malusColor : bonusUI.bonusColor;
        useBonus.ShowMe(.0f);
    }
}
