using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using AlneNex.Licensing;
using AlneNex.Licensing.Language;
using AlneNex.Licensing.UI.Services;
using AlneNex.Licensing.UI.Views.Windows;

namespace AlneNex.Licensing.Tests
{
    /// <summary>A login window type for Startup that is no WPF window (none can open here).</summary>
    public class NoWindow : ILoginWindow
    {
    }

    /// <summary>Records what the licensing code logs.</summary>
    public class RecordingLogger : ILoggerService
    {
        public ConcurrentQueue<string> Infos { get; } = new ConcurrentQueue<string>();
        public ConcurrentQueue<Exception> Errors { get; } = new ConcurrentQueue<Exception>();

        public void Enter([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") { }
        public void Exit([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") { }
        public void Info(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") => Infos.Enqueue(message);
        public void Error(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "") => Errors.Enqueue(ex);
    }

    internal static class Plugin
    {
        static Plugin()
        {
            // The language dictionary is a WPF ResourceDictionary, which can't load on this machine:
            // take it as loaded, so every text falls back to its English default.
            typeof(LocalizationProvider).GetField("_isInitialized", BindingFlags.NonPublic | BindingFlags.Static)!
                .SetValue(null, true);
        }

        /// <summary>Starts a plugin's licensing as a tool does and returns its service provider.</summary>
        public static IServiceProvider Start(string name, RecordingLogger logger)
        {
            Startup.Initialize<NoWindow>(name, name + "-code", "1.0", "2024", loggerService: logger);
            return Startup.GetPluginServiceProvider(name);
        }
    }
}
