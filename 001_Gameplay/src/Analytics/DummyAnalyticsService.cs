/*
 * Analytics service that accepts every event and parameter list and does nothing with them.
 */
using System.Collections.Generic;

namespace Analytics
{
    public class DummyAnalyticsService : IAnalyticsService
    {
        public void LogEvent(string message, List<string> parameters = null)
        {
        }
    }
}
