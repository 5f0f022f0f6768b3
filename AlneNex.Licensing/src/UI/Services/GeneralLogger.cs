/*
 * Logs an exception raised while a plugin's licensing starts: through the plugin's logger service
 * when it gave one, otherwise to the trace listeners under the name of the type that failed.
 */
using System;
using System.Diagnostics;

namespace AlneNex.Licensing.UI.Services
{
    public static class GeneralLogger
    {
        public static void LogException(ILoggerService loggerService, Exception ex)
        {
            loggerService.Error(ex);
        }

        public static void LogException(Type source, Exception ex)
        {
            Trace.TraceError($"{source.FullName}: {ex}");
        }
    }
}
