// Stand-in for the Tapdaq ad service: its callbacks, raised by whoever plays the service, and showing an interstitial.
using System;

public static class Tapdaq
{
    public static Action<string> hasInterstitialsAvailableForOrientation;
    public static Action didCloseInterstitial;
    public static Action willDisplayInterstitial;
    public static Action didDisplayInterstitial;
    public static Action didClickInterstitial;
    public static Action didFailToLoadInterstitial;
    public static Action hasNoInterstitialsAvailable;
    public static Action didFailToLoadNative;
    public static Action hasNoNativeAdvertAvailable;
    public static Action<string, string, string> hasNativeAdvertsAvailableForAdUnit;
    public static Action<string> didFailToConnectToServer;

    /// <summary>Shows an interstitial: the service says it will display it, then that it did.</summary>
    public static void ShowInterstitial()
    {
        willDisplayInterstitial?.Invoke();
        didDisplayInterstitial?.Invoke();
    }
}
