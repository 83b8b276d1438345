/*
 * The game's start and its data. One GameManager lives on an object of the first scene and is kept
 * across scene loads; a second copy destroys itself. Awake picks the difficulty preset, loads the
 * unlockables and the saved progress, and counts this start. It holds the round in play, the
 * gameplay and score data, and saves each score property to PlayerPrefs when it is set. NewRound
 * closes and sends the round that ends and starts a fresh one; on quit the data sets are sent.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static VolumeControl VolumeControl;

    static Timer timer;

    public RoundData roundData = new RoundData();
    public GameplayData gameplayData = new GameplayData();
    public ScoreData scoreData = new ScoreData();
    public bool metric;
    [System.NonSerialized]
    public int nextColor;

    // The Timer of the current scene; each Game scene load brings a new one under the UI canvas.
    public static Timer Timer
    {
        get
        {
            if (timer == null && UIManager.Instance != null)
            {
                timer = UIManager.Instance.GetComponentInChildren<Timer>(true);
            }
            return timer;
        }
    }

    public int Stardust
    {
        get { return scoreData.stardust; }
        set { scoreData.stardust = Save("stardust", value); }
    }

    public int HighScore
    {
        get { return scoreData.highScore; }
    }

    public int BestHeight
    {
        get { return scoreData.bestHeight; }
        set { scoreData.bestHeight = Save("bestHeight", Mathf.Max(scoreData.bestHeight, value)); }
    }

    public int MostCats
    {
        get { return scoreData.mostCats; }
        set { scoreData.mostCats = Save("mostCats", Mathf.Max(scoreData.mostCats, value)); }
    }

    public int MostStars
    {
        get { return scoreData.mostStars; }
        set { scoreData.mostStars = Save("mostStars", Mathf.Max(scoreData.mostStars, value)); }
    }

    public int TotalCats
    {
        get { return scoreData.totalCats; }
        set { scoreData.totalCats = Save("totalCats", value); }
    }

    public int TotalStars
    {
        get { return scoreData.totalStars; }
        set { scoreData.totalStars = Save("totalStars", value); }
    }

    // Keeps a score in PlayerPrefs and hands it back.
    static int Save (string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        return value;
    }

    void Awake ()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        GameVars.Init();
        Unlockables.Initialize();
        VolumeControl = GetComponent<VolumeControl>();

        scoreData.stardust = PlayerPrefs.GetInt("stardust");
        scoreData.highScore = PlayerPrefs.GetInt("highScore");
        scoreData.totalCats = PlayerPrefs.GetInt("totalCats");
        scoreData.totalStars = PlayerPrefs.GetInt("totalStars");
        scoreData.mostCats = PlayerPrefs.GetInt("mostCats");
        scoreData.mostStars = PlayerPrefs.GetInt("mostStars");
        scoreData.bestHeight = PlayerPrefs.GetInt("bestHeight");

        gameplayData.tutorialIsDone = PlayerPrefs.GetInt("tutorialIsDone");
        gameplayData.starts = PlayerPrefs.GetInt("starts") + 1;
        PlayerPrefs.SetInt("starts", gameplayData.starts);

        // The empty round made at start-up is only there to be read; it is never sent.
        roundData.Block(true);
    }

    public void NewRound ()
    {
        roundData.SetPostContinuedTime(Time.realtimeSinceStartup);
        roundData.Send();

        roundData = new RoundData(Time.realtimeSinceStartup);
        Timer.ResetTimers();
        TotalScore.hasContinued = false;
    }

    public void ResetGame ()
    {
        Time.timeScale = 1;
        scoreData.gameIsPaused = 0;
    }

    void OnApplicationQuit ()
    {
        if (Instance != this)
        {
            return;
        }
        roundData.SetPostContinuedTime(Time.realtimeSinceStartup);
        roundData.Send();
        gameplayData.Send();
        scoreData.Send();
    }
}
