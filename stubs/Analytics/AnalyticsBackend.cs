// Stand-in for the analytics backend behind Analytics.IAnalyticsService (an outside service): every event is kept in
// AnalyticsBackend.LoggedEvents and printed with its parameters as "[Analytics] ...". It implements the game's interface,
// so Game.csproj compiles it into the game assembly (Stubs.csproj leaves it out).
using System;
using System.Collections.Generic;

namespace Analytics
{
    public class AnalyticsBackend : IAnalyticsService
    {
        public static readonly List<(string Message, List<string> Parameters)> LoggedEvents = new List<(string, List<string>)>();

        public void LogEvent(string message, List<string> parameters = null)
        {
            LoggedEvents.Add((message, parameters));
            Console.WriteLine("[Analytics] " + message + (parameters == null ? "" : " " + string.Join(", ", parameters)));
        }
    }
}
