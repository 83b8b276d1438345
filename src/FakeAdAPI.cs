/*
 * Static ad interface that reports states as strings to one listener. Fetch reports "fetching"
 * then "loaded", ShowWithOptions spawns a FakeAd and reports "playing", and Complete reports
 * "complete". The listener is invoked directly, so SetDisplayListener must run before any other
 * call or a NullReferenceException is thrown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FakeAdAPI {

    public delegate void AdDisplayListener(string state);
    private static AdDisplayListener adDisplayListener;

    public static void Show()
    {
        ShowWithOptions();
    }

    public static void ShowWithOptions()
    {
        // The ad plays itself from Start; AdCompleted destroys the screen it sits under.
        FakeAd ad = new GameObject("FakeAd", typeof(RawImage), typeof(FakeAd)).GetComponent<FakeAd>();
        ad.transform.SetParent(new GameObject("FakeAdScreen").transform);

        // "playing" is reported in the same call, before the new FakeAd's Start has run.
        adDisplayListener("playing");
    }

    public static void Fetch()
    {
        adDisplayListener("fetching");
        adDisplayListener("loaded");
    }

    public static bool IsAvailable()
    {
        // Always reports that an ad is available.
        return true;
    }

    public static void Complete()
    {
        adDisplayListener("complete");
    }

    public static void SetDisplayListener(FakeAdAPI.AdDisplayListener listener)
    {
        // Replaces any earlier listener; only one is kept.
        adDisplayListener = listener;
    }

}
