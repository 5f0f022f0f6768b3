/*
 * The entry, exit and error marks that PointKit's commands and events write into the PointKit
 * log, each under the name of the method that writes it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Support
{
    internal static class Description
    {
        /// <summary>
        /// Marks the start of the calling method, or its end when isStart is false.
        /// </summary>
        internal static void Log(bool isStart = true, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            if (isStart)
            {
                PluginContext.LoggerInstance.Enter(sourceFilePath, memberName);
            }
            else
            {
                PluginContext.LoggerInstance.Exit(sourceFilePath, memberName);
            }
        }

        internal static void Log(Exception exception, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            PluginContext.LoggerInstance.Error(exception, sourceFilePath, memberName);
        }
    }
}
