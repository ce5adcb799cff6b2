// Stand-in for Google Analytics for Unity (GoogleAnalyticsV4): prints the events and screens it would send.
public class GoogleAnalyticsV4
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        System.Console.WriteLine("[Analytics] event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
    }

    public void LogScreen(string title)
    {
        System.Console.WriteLine("[Analytics] screen " + title);
    }
}
