/*
 * The filter windows' log (written from their callers): the start and end of a step and the errors
 * caught in it go to the logger the add-in registered at its start.
 */
using System;
using System.Runtime.CompilerServices;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using Support;

namespace AlneNex.One.OneFilter.UI
{
    internal static class Logger
    {
        internal static void LogEvent(string context) => Log.Instance?.Log($"{context}: start");

        internal static void LogSuccess(string context) => Log.Instance?.Log($"{context}: done");

        internal static void LogError(string context, Exception ex) => Log.Exception(ex);

        internal static ICustomLogger GetLogger() => Log.Instance;

        internal static Exception GetError(Exception ex) => ex;

        internal static void LogBeginMethod([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") => Log.Instance?.Enter(sourceFilePath, memberName);

        internal static void LogEndMethod([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") => Log.Instance?.Exit(sourceFilePath, memberName);

        internal static void LogStart(ICustomLogger logger, string sourceFilePath, string memberName) => logger?.Enter(sourceFilePath, memberName);

        internal static void LogEnd(ICustomLogger logger, string sourceFilePath, string memberName) => logger?.Exit(sourceFilePath, memberName);

        /// <summary>Notes which tab's isolate button was used.</summary>
        internal static void LogButton(ControlType controlType, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") =>
            Log.Instance?.Log(controlType.ToString(), sourceFilePath, memberName);
    }
}
