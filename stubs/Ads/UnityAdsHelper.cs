// Stand-in for the Unity Ads helper: there is no ad network here, so no ad is ready unless a test makes one ready.
using System.Collections.Generic;
using UnityEngine;

public static class UnityAdsHelper
{
    public static bool isRewardedAd;
    static readonly HashSet<string> readyZones = new HashSet<string>();

    public static bool IsReady(string zone)
    {
        return readyZones.Contains(zone);
    }

    /// <summary>Plays the zone's ad when one is ready; each ready ad plays once.</summary>
    public static void ShowAd(string zone)
    {
        if (readyZones.Remove(zone))
            Debug.Log("Ad shown: " + zone);
        else
            Debug.Log("No ad ready: " + zone);
    }

    /// <summary>Only a test calls this, to play a network that has an ad ready.</summary>
    public static void MakeReadyForTests(string zone)
    {
        readyZones.Add(zone);
    }
}
