// Stand-in of the ad service: there is no ad network here. It prints what would be shown, and a
// rewarded video always plays to its end.
using System;

public class ADManager
{
    public static ADManager _instance = new ADManager();

    public void ShowInsertjg(float delay)
    {
        Console.WriteLine("ad: interstitial shown");
    }

    public void androidToast(string text)
    {
        Console.WriteLine("toast: " + text);
    }

    public void showVideo(Action onDone, Action onClose)
    {
        Console.WriteLine("ad: rewarded video played to its end");
        onDone();
    }
}
