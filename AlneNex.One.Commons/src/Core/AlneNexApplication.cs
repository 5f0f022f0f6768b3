/*
 * What the add-in knows about itself and its host once started: its build version, the host's
 * version, the plugin name and the per-user data folder. Initialize also creates the shared
 * external events (the queue of ExternalEventInfo units and the dispatcher of queued actions).
 */
using System;
using System.IO;
using System.Reflection;

namespace AlneNex.One.Commons.Core
{
    public static class AlneNexApplication
    {
        /// <summary>
        /// The add-in's build version, e.g. "1.0.0.0".
        /// </summary>
        public static string Version => typeof(AlneNexApplication).Assembly.GetName().Version?.ToString() ?? "0.0.0.0";

        public static string RevitVersionNumber { get; private set; }

        public static int RevitVersion { get; private set; }

        public static string PluginName { get; private set; }

        public static string LocalAppDataFolderName { get; private set; } = "AlneNexOne";

        /// <summary>
        /// LocalApplicationData\&lt;LocalAppDataFolderName&gt;
        /// </summary>
        public static string LocalAppDataFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalAppDataFolderName);

        public static void SetApplication(string versionNumber, string pluginName)
        {
            RevitVersionNumber = versionNumber;
            PluginName = pluginName;
        }

        public static void Initialize(int revitVersion, string pluginName, string localAppDataFolderName)
        {
            RevitVersion = revitVersion;
            PluginName = pluginName;
            if (!string.IsNullOrWhiteSpace(localAppDataFolderName)) LocalAppDataFolderName = localAppDataFolderName;
            Directory.CreateDirectory(LocalAppDataFolder);
            RevitApplication.Initialize();
            Support.ExternalEventDispatcher.Initialize();
        }

        public static string GetVersion() => Version;
    }
}
