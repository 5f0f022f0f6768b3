/*
 * Records when a tracked command starts and ends (written from the commands that push both marks
 * around their work). Each mark keeps the command id, whether it is a start or an end, and the time.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.One.Utility.Tracker
{
    public static class ModuleTracker
    {
        private static readonly List<ModuleTrackerEntry> _entries = new List<ModuleTrackerEntry>();

        public static IReadOnlyList<ModuleTrackerEntry> Entries => _entries;

        public static void PushMethodStart(object commandId)
        {
            _entries.Add(new ModuleTrackerEntry(commandId, true, DateTime.Now));
        }

        public static void PushMethodEnd(object commandId)
        {
            _entries.Add(new ModuleTrackerEntry(commandId, false, DateTime.Now));
        }
    }

    public sealed class ModuleTrackerEntry
    {
        public ModuleTrackerEntry(object commandId, bool isStart, DateTime time)
        {
            CommandId = commandId;
            IsStart = isStart;
            Time = time;
        }

        public object CommandId { get; }

        public bool IsStart { get; }

        public DateTime Time { get; }
    }
}
