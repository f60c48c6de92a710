// Stand-in for the GA analytics service. It is not the real plug-in: each event is kept in
// GA.Events (its name) and logged with Debug.Log; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    // Names of the events sent since the last reset, in order.
    public static readonly List<string> Events = new List<string>();

    static GA()
    {
        Host.Resetting += () => Events.Clear();
    }

    private static void Record(string eventName, string details)
    {
        Events.Add(eventName);
        Debug.Log("GA event: " + eventName + details);
    }

    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName) { Record(eventName, ""); }
            public static void NewEvent(string eventName, float value) { Record(eventName, " value " + value); }
            public static void NewEvent(string eventName, Vector3 position) { Record(eventName, " at " + position); }
        }

        public static class Business
        {
            public static void NewEvent(string eventName, string currency, int amount)
            {
                Record(eventName, " " + amount + " " + currency);
            }
        }
    }
}
