/*
 * Shows one Tapdaq interstitial when an ad becomes available while the game is in the main menu,
 * and logs each Tapdaq ad callback as a design event. Handlers are attached in OnEnable and
 * removed in OnDisable, so callbacks reach this component only while it is enabled.
 * hasShowedInterstitial blocks further shows once one is started, and closing the ad clears it
 * three seconds later.
 */
using UnityEngine;

public class ShowTapdaqAd : MonoBehaviour
{

    /// <summary>
    /// Set when ShowInterstitial is called, and cleared on enable and by the delayed
    /// SetHasShowedInterstitial.
    /// </summary>
    bool hasShowedInterstitial;

    void OnEnable()
    {
        Tapdaq.hasInterstitialsAvailableForOrientation += DisplayInterstitialWhenAvailable;
        Tapdaq.didCloseInterstitial += DidCloseInterstitial;
        Tapdaq.willDisplayInterstitial += WillDisplayInterstitial;
        Tapdaq.didDisplayInterstitial += DidDisplayInterstitial;
        Tapdaq.didClickInterstitial += DidClickInterstitial;
        Tapdaq.didFailToLoadInterstitial += DidFailToLoadInterstitial;
        Tapdaq.hasNoInterstitialsAvailable += HasNoInterstitialsAvailable;
        Tapdaq.didFailToLoadNative += DidFailToLoadNative;
        Tapdaq.hasNoNativeAdvertAvailable += HasNoNativeAdvertAvailable;
        Tapdaq.hasNativeAdvertsAvailableForAdUnit += HasNativeAdvertsAvailableForAdUnit;
        Tapdaq.didFailToConnectToServer += DidFailToConnectToServer;
        // Starting each enable with the flag cleared lets an ad show on the first availability
        // callback.
        hasShowedInterstitial = false;
    }

    void OnDisable()
    {
        // Each subscription from OnEnable is removed here so the static Tapdaq events keep no
        // handlers for a disabled component.
        Tapdaq.hasInterstitialsAvailableForOrientation -= DisplayInterstitialWhenAvailable;
        Tapdaq.didCloseInterstitial -= DidCloseInterstitial;
        Tapdaq.willDisplayInterstitial -= WillDisplayInterstitial;
        Tapdaq.didDisplayInterstitial -= DidDisplayInterstitial;
        Tapdaq.didClickInterstitial -= DidClickInterstitial;
        Tapdaq.didFailToLoadInterstitial -= DidFailToLoadInterstitial;
        Tapdaq.hasNoInterstitialsAvailable -= HasNoInterstitialsAvailable;
        Tapdaq.didFailToLoadNative -= DidFailToLoadNative;
        Tapdaq.hasNoNativeAdvertAvailable -= HasNoNativeAdvertAvailable;
        Tapdaq.hasNativeAdvertsAvailableForAdUnit -= HasNativeAdvertsAvailableForAdUnit;
        Tapdaq.didFailToConnectToServer -= DidFailToConnectToServer;
    }
    //==================Displays Once Available=======================//
    void DisplayInterstitialWhenAvailable(string orientation)
    {
        //Only show ads in the menu state
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState()== GameManager.GameState.MAINMENU)
        {
            // Logged on every availability callback in the main menu, even when the flag or
            // orientation stops the ad from showing.
            SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DisplayInterstitialWhenAvailable");


            if (!hasShowedInterstitial)
            {

                //Check if shown in  proper orientation
                int currentOrientation = int.Parse(orientation);
                // The orientation string goes through int.Parse, which throws on non-numeric text.
                // Code 0 matches a screen taller than wide and 1 a screen wider than tall: on
                // 1080x1920 with "0" the ad shows, and with "1" nothing happens. A square screen
                // matches neither.
                if ((Screen.width < Screen.height) && currentOrientation == 0)
                {
                    Tapdaq.ShowInterstitial();
                    // Later availability callbacks are ignored from here until the close handler's
                    // delayed reset.
                    hasShowedInterstitial = true;
                }
                if ((Screen.width > Screen.height) && currentOrientation == 1)
                {
                    Tapdaq.ShowInterstitial();
                    hasShowedInterstitial = true;
                }
            }
        }
    }

    /// <summary>
    /// Invoke looks up SetHasShowedInterstitial by its name string, so renaming that method without
    /// updating the string stops the reset, and no further interstitial is shown after the first.
    /// </summary>
    void DidCloseInterstitial()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DidCloseInterstitial");
        //Some small delay to allow add to be removed
        Invoke("SetHasShowedInterstitial", 3.0f);
    }

    //===============3 sec delay shouwing new add===================//
    void SetHasShowedInterstitial()
    {
        hasShowedInterstitial = false;
    }

    //==================Gives Callbacks from the add networks =======================//
    void WillDisplayInterstitial()
    {
        // This and the following handlers only forward the callback name, with a TAPDAQ: prefix,
        // to GAManager.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:WillDisplayInterstitial");
    }

    void DidDisplayInterstitial()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DidDisplayInterstitial");
    }

    void DidClickInterstitial()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DidClickInterstitial");
    }

    void DidFailToLoadInterstitial()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DidFailToLoadInterstitial");
    }

    void HasNoInterstitialsAvailable()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:HasNoInterstitialsAvailable");
    }

    void DidFailToLoadNative()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DidFailToLoadNative");

    }

    void HasNoNativeAdvertAvailable()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:HasNoNativeAdvertAvailable");

    }

    /// <summary>
    /// The three string arguments are ignored, and only the event name is logged.
    /// </summary>
    void HasNativeAdvertsAvailableForAdUnit(string adObject, string adObject2, string _adObject3)
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:HasNativeAdvertsAvailableForAdUnit");

    }

    /// <summary>
    /// msg is not included in the logged event.
    /// </summary>
    void DidFailToConnectToServer(string msg)
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TAPDAQ:DidFailToConnectToServer");
    }
}
