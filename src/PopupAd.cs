/*
 * Offers video rewards and enforces a cooldown for stardust videos. The ad count and the next-ad
 * time are static and saved to PlayerPrefs, so every popup instance and session shares them.
 * ShowMe sets the buttons and text, and AdReward grants the reward. When no stardust video is
 * available, Update counts down to the next one and reopens the offer. OnDisable applies a
 * continue or finishes the round when the popup closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupAd : MonoBehaviour
{
    public enum RewardType
    {
        CONTINUE,
        MULTIPLY,
        STARDUST
    }

    public AudioClip sfxContinueReward;
    public AudioClip sfxStardustReward;
    public Text text;
    public GameObject okButton;
    public GameObject yesButton;
    public GameObject noButton;

    private TotalScore totalScore;
    private RewardType rewardType;
    private int rewardValue;
    private bool canContinue;


    //Ad Time keeping stuff
    private static int adsAvailable;
    private static DateTime adTimer;
    private bool showCount;
    private int maxAds = 1;
    private float adCooldown = 5f; //Mins

    void Awake()
    {
        totalScore = FindObjectOfType<TotalScore>();
        adsAvailable = PlayerPrefs.GetInt("AdsAvailable", maxAds);
        // When no time is saved, the timer defaults to now, so it already counts as expired.
        adTimer = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("AdTimer", DateTime.Now.ToBinary().ToString())));
    }

    void Update()
    {
        if (showCount)
        {
            TimeSpan timeRemaining = adTimer.Subtract(DateTime.Now);

            // Pads single-digit seconds, so 4 minutes 7 seconds shows as 4:07.
            if (timeRemaining.Seconds < 10)
            {
                text.text = "New video available in " + timeRemaining.Minutes + ":" + "0" + timeRemaining.Seconds + ".";
            }
            else
            {
                text.text = "New video available in " + timeRemaining.Minutes + ":" + timeRemaining.Seconds + ".";
            }

            // Once the timer has passed, one video is restored; the timer restarts only if the
            // count is still below maxAds.
            if (adTimer.CompareTo(DateTime.Now) < 0 && adsAvailable < maxAds)
            {
                adsAvailable++;
                PlayerPrefs.SetInt("AdsAvailable", adsAvailable);
                
                if (adsAvailable < maxAds)
                {
                    adTimer = DateTime.Now.AddMinutes(adCooldown); //Reset the timer for the next ad.
                    PlayerPrefs.SetString("AdTimer", adTimer.ToBinary().ToString());
                }
            }

            if (adsAvailable > 0)
            {
                showCount = false;
                // Reopens the offer as a 100-stardust video once one is available.
                ShowMe(100);
            }
        }
    }

    /// <summary>
    /// Closing the popup after a continue reward sets the timer to at least 60, lives to 9 and
    /// resumes play; otherwise high scores are updated.
    /// </summary>
    void OnDisable()
    {
        if (canContinue && rewardType == RewardType.CONTINUE)
        {
            canContinue = false;
            GameManager.Timer.time = Mathf.Max(60, GameManager.Timer.time);
            GameManager.Instance.roundData.lives = 9;
            totalScore.skipTally.gameObject.SetActive(true);
            UIManager.Instance.Continue();
        }
        else if (totalScore != null)
        {
            totalScore.UpdateHighScores();
        }
    }

    public void ShowMe(int stardust)
    {
        // Reloads the saved count and timer so the offer matches the stored state.
        Awake();
        EnforceFontMaterial();
        ShowMe(RewardType.STARDUST, stardust, adsAvailable > 0);
    }

    public void EnforceFontMaterial()
    {
        var childTexts = GetComponentsInChildren<Text>();

        foreach (Text childText in childTexts)
        {
            childText.material = null;
        }
    }

    public void ShowMe(RewardType type, int value = 0, bool available = true)
    {
        okButton.SetActive(!available);
        yesButton.SetActive(available);
        noButton.SetActive(available);
        rewardType = type;
        rewardValue = value;

        showCount = false;
        // With no video, only OK shows, and Update is called at once to fill the countdown text.
        if (!available)
        {
            showCount = true;
            Update();
        }
        else if (type == RewardType.CONTINUE) // For continuing
        {
            text.text = "Watch a video to keep playing?";
        }
        else if (type == RewardType.MULTIPLY) // Double coins
        {
            text.text = "Watch a video to double your stardust?";
        }
        else if (type == RewardType.STARDUST)
        {
            text.text = "Watch a video to earn " + value + " stardust?";
        }

        transform.parent.gameObject.SetActive(true);
    }

    // The yes button: plays the video, and its end grants the reward.
    public void WatchAd()
    {
        FakeAdAPI.SetDisplayListener(state => { if (state == "complete") AdReward(); });
        FakeAdAPI.Show();
    }

    public void AdReward()
    {
        okButton.SetActive(true);
        yesButton.SetActive(false);
        noButton.SetActive(false);
        AudioClip clip = sfxStardustReward;
        if (rewardType == RewardType.CONTINUE)
        {
            clip = sfxContinueReward;
            canContinue = true;
            text.text = "Thanks! Press OK to continue.";
        }
        else if (rewardType == RewardType.MULTIPLY)
        {
            Debug.Log("Multiply score");
            // Adds the round's stardust once more, so the total earned is doubled, matching the ×2
            // shown.
            GameManager.Instance.roundData.doubledStardust = true;
            GameManager.Instance.Stardust += GameManager.Instance.roundData.totalStardust;
            text.text = "Total stardust earned from this round:\r\n" + (GameManager.Instance.roundData.totalStardust * 2) + "\r\n";
        }
        else if (rewardType == RewardType.STARDUST)
        {
            //For watching an ad to get stardust
            GameManager.Instance.Stardust += rewardValue;
            text.text = "You got " + rewardValue + " stardust!";

            // Only stardust videos use up the shared count.
            adsAvailable--;
            PlayerPrefs.SetInt("AdsAvailable", adsAvailable);

            // The cooldown starts only when the count reaches zero and no earlier timer is still
            // running.
            if (adTimer.CompareTo(DateTime.Now) < 0 && adsAvailable <= 0)
            {
                adTimer = DateTime.Now.AddMinutes(adCooldown); //Timer starts on first ad watched
                PlayerPrefs.SetString("AdTimer", adTimer.ToBinary().ToString());
            }
        }
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
