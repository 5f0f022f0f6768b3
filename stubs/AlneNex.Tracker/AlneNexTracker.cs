/*
 * Stand-in for the usage tracker (an outside service of the product's maker that can't be had
 * here): it keeps the tracked events in memory and in the trace log instead of sending them.
 * TrackerConfig describes who tracks; AlneNexTracker records usage and exceptions.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading.Tasks;
using AlneNex.Tracker.Models;

namespace AlneNex.Tracker.Models
{
    public class TrackerConfig
    {
        public string Application { get; set; }
        public string Version { get; set; }
        public string ParentPlugin { get; set; }
        public string RevitVersion { get; set; }
    }
}

namespace AlneNex.Tracker
{
    public class AlneNexTracker
    {
        private static readonly ConcurrentQueue<string> Events = new ConcurrentQueue<string>();

        public AlneNexTracker(TrackerConfig config)
        {
            Config = config ?? new TrackerConfig();
        }

        public TrackerConfig Config { get; }

        /// <summary>The events tracked in this session, oldest first.</summary>
        public static string[] TrackedEvents => Events.ToArray();

        public void UsageTrack(string pluginName)
        {
            Record($"usage {pluginName}");
        }

        public Task ExceptionTrackAsync(string pluginName, Exception ex)
        {
            Record($"exception {pluginName}: {ex?.GetType().Name} {ex?.Message}");
            return Task.CompletedTask;
        }

        private void Record(string text)
        {
            var line = $"{Config.ParentPlugin}/{Config.Application} {Config.Version}: {text}";
            Events.Enqueue(line);
            Trace.WriteLine(line);
        }
    }
}

namespace AlneNex.Tracker
{
    /// <summary>The tracker's developer-info text, which the tracker library holds: its own name here.</summary>
    public static class Data
    {
        public static string DEV_INFO => nameof(DEV_INFO);
    }
}
