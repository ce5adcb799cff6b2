/*
 * Forwards events and screen views to the one GoogleAnalyticsV4 object this instance owns, reached
 * through the static Instance.
 */
using UnityEngine;

public class MyAnalytics : MonoBehaviour
{
    public static MyAnalytics Instance;
    GoogleAnalyticsV4 googleAnalytics = new GoogleAnalyticsV4();

    void Awake()
    {
        Instance = this;
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        googleAnalytics.LogEvent(category, action, label, value);
    }

    public void LogScreen(string screenName)
    {
        googleAnalytics.LogScreen(screenName);
    }
}
