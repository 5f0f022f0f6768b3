/*
 * The filter windows' log (written from their callers): the start and end of a step and the errors
 * caught in it go to the logger the add-in registered at its start.
 */
using System;
using Support;

namespace AlneNex.One.OneFilter.UI
{
    internal static class Logger
    {
        internal static void LogEvent(string context) => Log.Instance?.Log($"{context}: start");

        internal static void LogSuccess(string context) => Log.Instance?.Log($"{context}: done");

        internal static void LogError(string context, Exception ex) => Log.Exception(ex);
    }
}
