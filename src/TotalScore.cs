/*
 * Runs the end-of-round cat tally. OnEnable waits 0.5 s, then StartTally clears isScoreDone so
 * FixedUpdate counts the shown number up to targetCatScore (set by Blurbs) with a rising tick
 * sound. On reaching the target, or on a skip, UpdateImmediately plays the finale and, outside
 * Singleplayer, moves on to AdPrompt. AdPrompt may offer a one-time continue or a multiply ad, and
 * otherwise saves records and checks unlocks in UpdateHighScores. The two static flags are shared
 * by every instance and kept across re-enables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class TotalScore : MonoBehaviour {
	public ScoreTallySkipper skipTally;
	public PopupAd popupAd;
	public AudioClip sfxNewUnlock;
    public AudioClip tallyFinale;
    public AudioClip tallyFinaleSad;

    Text score;

    /// <summary>
    /// While true, FixedUpdate only redraws the text. It is also set to block a second tally from
    /// starting while one is queued.
    /// </summary>
    public static bool isScoreDone = false;
    /// <summary>
    /// Once the continue has been offered, or the player gave up, the continue prompt is not shown
    /// again.
    /// </summary>
    public static bool hasContinued = false;

    int currentCatScore;
    public int targetCatScore;
	public int targetHeightScore;
    float lerpTime;
    float lerpSpeed = 1.0f;

    // Use this for initialization
    void Start () {
		score = GetComponent<Text>();
    }

    private void OnEnable()
    {
        if (!isScoreDone)
        {
            // Setting the flag here stops a re-enable within the 0.5 s from queuing a second
            // tally.
            isScoreDone = true;
            Invoke("StartTally", .5f);
        }
    }

    void StartTally()
    {
        isScoreDone = false;
		targetHeightScore = GameManager.Instance.roundData.totalHeight;
        lerpTime = 0f;

        // Outside Singleplayer, a zero score skips straight to the finale and hides the skip
        // control.
        if (targetCatScore == 0 && GameManager.Instance.roundData.roundType != RoundType.Singleplayer)
        {
            UpdateImmediately();
            skipTally.gameObject.SetActive(false);
        }
    }

    void FixedUpdate ()
    {
        if (!isScoreDone)
        {
            int oldCurrent = currentCatScore;
            if (currentCatScore < targetCatScore)
            {
                // The count always interpolates from 0, reaching the target after 20 fixed steps.
                // Truncation holds low values back. For example, at a target of 7 the first step
                // gives (int)0.35 = 0.
                lerpTime += .05f;
                currentCatScore = (int)Mathf.Lerp(0, targetCatScore, lerpTime);
                if (currentCatScore == targetCatScore)
                {
                    lerpTime = 0;
                }
            }
			
			// This also fires on the first step when the target is 0 or the count is already
			// there.
			if (currentCatScore == targetCatScore)
			{
                UpdateImmediately();
                skipTally.gameObject.SetActive(false);
            }
			else if (currentCatScore > oldCurrent)
            {
				AudioSource audio = GetComponent<AudioSource>();
                audio.Play();
                // Each step that raises the number restarts the tick and raises its pitch by
                // 0.001, up to 2.5. UpdateImmediately puts the pitch back to 1.
                if (audio.pitch < 2.5f)
                {
                    audio.pitch += 0.001f;
                }
            }
        }

        score.text = currentCatScore.ToString();
    }

    public void UpdateImmediately()
    {
        // A skip before the tally began ends it here; the tally does not start after it.
        CancelInvoke("StartTally");
        targetHeightScore = GameManager.Instance.roundData.totalHeight;
        // currentCatScore jumps to the target, and the done flag stops FixedUpdate from stepping
        // again.
        isScoreDone = true;
        currentCatScore = targetCatScore;
        AudioSource audio = GetComponent<AudioSource>();
        // A score of 0 or less gets the sad finale.
        AudioClip finale = targetCatScore > 0 ? tallyFinale : tallyFinaleSad;

        audio.pitch = 1;
        audio.PlayOneShot(finale);
        if (GameManager.Instance.roundData.roundType != RoundType.Singleplayer)
        {
            AdPrompt();
        }
    }

    void AdPrompt()
    {
        // The continue is offered only once and only for a tower taller than 10. The continue time
        // is recorded on the round before the ad appears.
        if (!hasContinued && GameManager.Instance.roundData.totalHeight > 10)
        {
            hasContinued = true;
            GameManager.Instance.roundData.SetContinued(Time.realtimeSinceStartup);
            popupAd.ShowMe(PopupAd.RewardType.CONTINUE, 0, true);
        }
        else if (GameManager.Instance.roundData.totalStardust > 0 && UnityEngine.Random.Range(0f, 1f) < .25f)
        {
            popupAd.ShowMe(PopupAd.RewardType.MULTIPLY, 0, true);
        }
        else
        {
            // Records are saved here only when no ad prompt was shown.
            UpdateHighScores();
        }
    }

    public void UpdateHighScores()
    {
        // Lifetime totals add this round's cats and stars to the stored totals.
        int totalCats = GameManager.Instance.TotalCats + targetCatScore;
        int totalStars = GameManager.Instance.TotalStars + GameManager.Instance.roundData.totalStars;

        List<Unlockable> unlocked = new List<Unlockable>();
        // Each check is handed the stored value alongside this round's or the new lifetime value.
        unlocked.AddRange(Unlockables.CheckForNew(Unlockable.UnlockType.MOST_CATS, GameManager.Instance.MostCats, targetCatScore));
        unlocked.AddRange(Unlockables.CheckForNew(Unlockable.UnlockType.MOST_STARS, GameManager.Instance.MostStars, GameManager.Instance.roundData.totalStars));
        unlocked.AddRange(Unlockables.CheckForNew(Unlockable.UnlockType.TOTAL_CATS, GameManager.Instance.TotalCats, totalCats));
        unlocked.AddRange(Unlockables.CheckForNew(Unlockable.UnlockType.TOTAL_STARS, GameManager.Instance.TotalStars, totalStars));

        if (unlocked.Count > 0)
        {
            UIManager.Instance.ShowNewUnlocks(unlocked.ToArray());
            UIManager.Instance.PlaySFX(sfxNewUnlock);
            UIManager.newDecoClicked = false;
        }

        // The stored values are written after the unlock checks, so the checks above compared
        // against the old values.
        GameManager.Instance.MostCats = targetCatScore;
		GameManager.Instance.BestHeight = targetHeightScore;
        GameManager.Instance.MostStars = GameManager.Instance.roundData.totalStars;
        GameManager.Instance.TotalCats = totalCats;
        GameManager.Instance.TotalStars = totalStars;
    }

    public void GaveUp()
    {
        GaveUp(true);
    }

    public void GaveUp(bool gaveUp)
    {
        // Giving up also marks the continue as used, so AdPrompt will not offer it.
        hasContinued = gaveUp;
        GameManager.Instance.roundData.gaveUp = gaveUp;
    }

    public void setLerpSpeed(float ls)
    {
        lerpSpeed = ls;
    }
}
