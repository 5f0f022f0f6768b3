/*
 * Supplies the NLog configuration that Logger expects: a File target named jsonFile. The
 * configuration ships as NLog.config embedded in this assembly. Each Logger renames the target it
 * takes, so a later Logger gets a fresh copy of the shipped target added to the current
 * configuration.
 */
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace AlneNex.One.Commons.Logs
{
    internal static class LogConfiguration
    {
        private const string JsonTargetName = "jsonFile";
        private const string ResourceName = "AlneNex.One.Commons.Logs.NLog.config";

        internal static void EnsureJsonTarget()
        {
            var current = LogManager.Configuration;
            if (current?.FindTargetByName<FileTarget>(JsonTargetName) != null) return;

            using (var stream = typeof(LogConfiguration).Assembly.GetManifestResourceStream(ResourceName))
            using (var reader = new StreamReader(stream))
            {
                var shipped = XmlLoggingConfiguration.CreateFromXmlString(reader.ReadToEnd());
                if (current == null)
                {
                    LogManager.Configuration = shipped;
                    return;
                }
                current.AddTarget(shipped.FindTargetByName<FileTarget>(JsonTargetName));
            }
        }
    }
}
