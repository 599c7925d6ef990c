// Stand-in for the analytics service: design events are logged and kept in the order sent.
using System.Collections.Generic;
using UnityEngine;

public class GAManager : MonoBehaviour
{
    public readonly List<string> events = new List<string>();

    public void LogDesignEvent(string eventName)
    {
        events.Add(eventName);
        Debug.Log("Design event: " + eventName);
    }
}
