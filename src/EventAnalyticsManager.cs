/// <summary>
/// Builds the names of analytics events.
/// </summary>
public static class EventAnalyticsManager
{
    // click_go is sent once a run
    public static bool isStatisticsClickGoBtn = false;

    public static string FormatKeyLevelID(string format, int levelID)
    {
        return string.Format(format, levelID);
    }

    public static string FormatKey2Param(string format, int param1, int param2)
    {
        return string.Format(format, param1, param2);
    }
}
