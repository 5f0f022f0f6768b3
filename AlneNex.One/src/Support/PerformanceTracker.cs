/*
 * Measures, between successive calls, the wall time, the processor time of the current process and
 * the allocated bytes, keeping each difference in a list. A tracker is created through Start,
 * which records baselines; each Next method then measures against the previous reading and moves
 * the baseline forward, and TrackAll takes all three in one step. StartAndTrack also keeps the
 * tracker in a static field, which the static Export methods sample one last time and write to a
 * CSV file, one row per sample.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

using AlneNex.One.Commons;

namespace Support
{
    internal partial class PerformanceTracker
    {
        private Stopwatch _stopwatch;
        private Process _process;
        private double _lastCpuTime;
        private double _lastElapsedTime;
        private long _lastAllocatedBytes;
        private string _revitVersion = string.Empty;
        private string _documentName = string.Empty;

        /// <summary>
        /// Each entry is the difference since the previous sample, not a running total.
        /// </summary>
        public List<double> OperationTimes { get; private set; } = new List<double>();
        public List<double> CpuTimes { get; private set; } = new List<double>();
        public List<long> AllocatedBytes { get; private set; } = new List<long>();

        protected PerformanceTracker() { }

        public static PerformanceTracker Start()
        {
            var tracker = new PerformanceTracker();
            tracker.StartNew();
            return tracker;
        }
                
        public static PerformanceTracker Start(string revitVersion, string documentName)
        {
            var tracker = new PerformanceTracker
            {
                _revitVersion = revitVersion,
                _documentName = documentName
            };
            tracker.StartNew();
            return tracker;
        }

        /// <summary>
        /// Replaces the lists rather than clearing them, so a list fetched earlier keeps its old
        /// samples.
        /// </summary>
        public void StartNew()
        {
            _stopwatch = PerformanceHelper.StartStopwatch();
            _process = PerformanceHelper.GetCurrentProcess();
            _lastAllocatedBytes = AllocHelper.GetCurrentAllocatedBytes();
            _lastElapsedTime = 0;

            _lastCpuTime = PerformanceHelper.GetProcessorTime(_process).TotalMilliseconds;

            OperationTimes = new List<double>();
            CpuTimes = new List<double>();
            AllocatedBytes = new List<long>();
        }

        /// <summary>
        /// Example: readings at 120 ms and 450 ms store deltas of 120 and 330, the first measured
        /// from the zero baseline.
        /// </summary>
        public double NextElapsedMilliseconds()
        {
            double currentElapsedTime = PerformanceHelper.GetElapsedTime(_stopwatch).TotalMilliseconds;
            double delta = currentElapsedTime - _lastElapsedTime;
            _lastElapsedTime = currentElapsedTime;

            OperationTimes.Add(delta);

            return delta;
        }

        public double NextCpuMilliseconds()
        {
            _process.Refresh(); // Ensure accurate CPU time sampling

            double currentCpuTime = PerformanceHelper.GetProcessorTime(_process).TotalMilliseconds;
            double delta = currentCpuTime - _lastCpuTime;
            _lastCpuTime = currentCpuTime;

            CpuTimes.Add(delta);

            return delta;
        }

        public long NextAllocatedBytes()
        {
            long currentAllocatedBytes = AllocHelper.GetCurrentAllocatedBytes();
            long delta = currentAllocatedBytes - _lastAllocatedBytes;
            _lastAllocatedBytes = currentAllocatedBytes;

            AllocatedBytes.Add(delta);

            return delta;
        }

        public double GetTotalElapsedMilliseconds()
        {
            return PerformanceHelper.GetElapsedTime(_stopwatch).TotalMilliseconds;
        }

        /// <summary>
        /// The process is disposed and set to null, so NextCpuMilliseconds and TrackAll need a
        /// fresh StartNew after this.
        /// </summary>
        public void Stop()
        {
            _stopwatch.Stop();
            _process?.Dispose();
            _process = null;
        }

        public void ExportAsCSV(string csvFilePath)
        {
            // Align the list lengths
            var maxLength = Math.Max(OperationTimes?.Count ?? 0, Math.Max(CpuTimes?.Count ?? 0, AllocatedBytes?.Count ?? 0));

            var headers = new[]
            {
            "Wall Time (ms),Memory (Bytes),CPU Time (ms),CPU Time (s),CPU Time (m)"
        };

            // A list shorter than the others yields "0" in its columns for the extra rows.
            // TrackAll adds one entry to each list, so this only happens when the Next methods are
            // called separately.
            var rows = Enumerable.Range(0, maxLength).Select(i =>
            {
                // The invariant culture writes doubles with a period, since a decimal comma would
                // split the value across CSV columns.
                string operationTime = (OperationTimes != null && i < OperationTimes.Count) ? OperationTimes[i].ToString(CultureInfo.InvariantCulture) : "0";
                string allocatedBytes = (AllocatedBytes != null && i < AllocatedBytes.Count) ? AllocatedBytes[i].ToString() : "0";
                string cpuTime = (CpuTimes != null && i < CpuTimes.Count) ? CpuTimes[i].ToString(CultureInfo.InvariantCulture) : "0";
                // CPU milliseconds are also written as seconds and minutes: 1500 ms gives 1.5 and
                // 0.025.
                string cpuTimeS = (CpuTimes != null && i < CpuTimes.Count) ? (CpuTimes[i] * 0.001).ToString(CultureInfo.InvariantCulture) : "0";
                string cpuTimeM = (CpuTimes != null && i < CpuTimes.Count) ? (CpuTimes[i] * 0.001 / 60).ToString(CultureInfo.InvariantCulture) : "0";

                return $"{operationTime},{allocatedBytes},{cpuTime},{cpuTimeS},{cpuTimeM}";
            });

            var allLines = headers.Concat(rows);
            File.WriteAllLines(csvFilePath, allLines);
        }


        // Static Current Instance of Tracker

        private static PerformanceTracker _tracker;

        /// <summary>
        /// The immediate TrackAll records the setup time as the first row; the tracker becomes the
        /// one used by the static Export methods.
        /// </summary>
        public static PerformanceTracker StartAndTrack()
        {
             var tracker = PerformanceTracker.Start();
             tracker.TrackAll();
             _tracker = tracker;
             return tracker;
        }

        public static PerformanceTracker StartAndTrack(string revitVersion, string documentName)
        {
             var tracker = PerformanceTracker.Start(revitVersion, documentName);
             tracker.TrackAll();
             _tracker = tracker;
             return tracker;
        }

        /// <summary>
        /// Samples in a fixed order (wall time, CPU, memory), so each field's baseline moves at
        /// nearly the same moment.
        /// </summary>
        public void TrackAll()
        {
            var wallTime = this.NextElapsedMilliseconds();
            var cpuTime = this.NextCpuMilliseconds();
            var memory = this.NextAllocatedBytes();
        }

        /// <summary>
        /// Needs an earlier StartAndTrack to have set the static tracker; the final TrackAll adds a
        /// closing row before writing.
        /// </summary>
        public static void Export(string filePath)
        {
             _tracker.TrackAll();
             _tracker.ExportAsCSV(filePath);
        }

        public static void Export()
        {
            // With version "X" and document "Model.rvt", the name "X-Model.rvt.csv" becomes
            // "X-Model.csv" in the DiPerformanceTracker folder, numbered if taken.
            var name = _tracker._revitVersion + "-" + _tracker._documentName + ".csv";
            _tracker.TrackAll();
            
            _tracker.ExportAsCSV(DiPerformanceHelper.GetUniqueFilePath(name));
        }
    }
}
