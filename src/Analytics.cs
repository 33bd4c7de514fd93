/*
 * Keeps a single Analytics object alive across scene loads. It opens a Flurry session in Start
 * with the inspector's propertyID, and forwards screen and option events to
 * FlurryAnalytics.logEvent through three overloads.
 */
using UnityEngine;
using System.Collections.Generic;

using Prime31;

public class Analytics : MonoBehaviour
{
    public static Analytics instance;

    public string propertyID = string.Empty;

    // Initialization
    void Awake()
    {
        // A second copy, such as one from a reloaded scene, is destroyed at once, so only the
        // first object reaches Start and opens a session.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);

            instance = this;
        }
    }

    void Start()
    {
        FlurryAnalytics.startSession(propertyID, false);
    }

    /// <summary>
    /// used only Title of screen
    /// </summary>
    /// <param name="title">Name of scere</param>
    public void LogEvent(string title)
    {
        Debug.Log("Flurry Analytics - Screen --> " + title);
        FlurryAnalytics.logEvent(title);
    }

    /// <summary>
    /// Option sreen
    /// </summary>
    /// <param name="title"></param>
    /// <param name="option"></param>
    public void LogEvent(string title, string option)
    {
        Dictionary<string, string> parameter = new Dictionary<string, string>();
        // The option name becomes the parameter key, and its value is the fixed text NOT_IDENTIFY.
        parameter.Add(option, "NOT_IDENTIFY");

        Debug.Log("Flurry Analytics - Screen --> " + title);
        FlurryAnalytics.logEvent(title, parameter);
    }

    public void LogEvent(string title, string option, string comment)
    {
        Dictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add(option, comment);

        Debug.Log("Flurry Analytics - Screen --> " + title + parameter);
        FlurryAnalytics.logEvent(title, parameter);
    }
}
