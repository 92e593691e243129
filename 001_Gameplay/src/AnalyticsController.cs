/*
 * Static logging entry points: a category with a named string or float value, or a message with an
 * optional parameter list.
 */
using System.Collections.Generic;

public class AnalyticsController
{
    public static void LogEvent(string categoryName, string parameterName, string parameterValue)
    {
    }

    public static void LogEvent(string categoryName, string parameterName, float parameterValue)
    {
    }

    public static void LogEventToAppMetrica(string message, List<string> parameters = null)
    {
    }

    private void ExampleEvents()
    {
    }
}
