using UnityEngine;

public class FakeAdAPI {

    public delegate void AdDisplayListener(string state);
    private static AdDisplayListener adDisplayListener;

    public static void Show()
    {
        ShowWithOptions();
    }

    public static void ShowWithOptions()
    {
        FakeAd ad = new FakeAd();
        ad.PlayAd();

        adDisplayListener("playing");
    }

    public static void Fetch()
    {
        adDisplayListener("fetching");
        adDisplayListener("loaded");
    }

    public static bool IsAvailable()
    {
        return true;
    }

    public static void Complete()
    {
        adDisplayListener("complete");
    }

    public static void SetDisplayListener(FakeAdAPI.AdDisplayListener listener)
    {
        adDisplayListener = listener;
    }

}
