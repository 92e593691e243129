/*
 * Logs an analytics event message with an optional, nullable parameter list.
 */
using System.Collections.Generic;

namespace Analytics
{
    public interface IAnalyticsService
    {
        void LogEvent(string message, List<string> parameters = null);
    }
}
