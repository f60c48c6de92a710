// Stand-in for the Chartboost ad service. It is not the real plug-in: interstitial requests are
// recorded in Chartboost.Interstitials (their locations) and no ad is shown.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
    public static readonly List<string> Interstitials = new List<string>();

    static Chartboost()
    {
        Host.Resetting += () => Interstitials.Clear();
    }

    public static void ShowInterstitial(string location)
    {
        Interstitials.Add(location);
        Debug.Log("Chartboost: interstitial requested at " + location + " (none shown)");
    }
}
