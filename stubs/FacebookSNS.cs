// Stand-in for the Facebook sign-in plug-in (FacebookSNS, Prime31). It is not the real plug-in:
// it is signed out, records Login, PostScore and ShowFriendPicker calls, and talks to no one.
using System.Collections.Generic;
using UnityEngine;

public class FacebookSNS
{
    private static readonly FacebookSNS instance = new FacebookSNS();

    static FacebookSNS()
    {
        Host.Resetting += () =>
        {
            instance.LoginRequests = 0;
            instance.PostedScores.Clear();
            instance.FriendPickerRequests = 0;
            instance.loggedIn = false;
            instance.UserId = "";
        };
    }

    private FacebookSNS() { }

    public static FacebookSNS Instance() { return instance; }

    private bool loggedIn;

    public string UserId { get; private set; } = "";
    public int LoginRequests { get; private set; }
    public readonly List<int> PostedScores = new List<int>();
    public int FriendPickerRequests { get; private set; }

    public bool IsLoggedIn() { return loggedIn; }

    // Recorded; the stand-in stays signed out.
    public void Login()
    {
        LoginRequests++;
        Debug.Log("FacebookSNS: login requested (stand-in stays signed out)");
    }

    public void PostScore(int score)
    {
        PostedScores.Add(score);
        Debug.Log("FacebookSNS: score posted " + score);
    }

    public void ShowFriendPicker(bool multiSelect, int maxFriends)
    {
        FriendPickerRequests++;
        Debug.Log("FacebookSNS: friend picker requested");
    }

    // Only tests call this: it signs the given user in.
    public void SignInForTest(string userId)
    {
        loggedIn = true;
        UserId = userId ?? "";
    }
}

namespace Prime31
{
    public class FacebookFriendFilter { }
}
