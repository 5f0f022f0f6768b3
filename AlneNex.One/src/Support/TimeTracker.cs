/*
 * Records wall time, process CPU time and allocated bytes as differences between calls, pairing
 * each difference with a caller-supplied label. StartNewTracker records the baselines; each Log
 * method measures against its own previous reading, stores the labelled delta in its list and
 * moves that baseline forward. The three measures are logged independently, so their lists can
 * differ in length.
 */
using System.Collections.Generic;
using System.Diagnostics;


namespace Support
{
    internal partial class StepTracker
    {
        private Stopwatch _stopwatch;
        private Process _process;
        private double _lastCpuTime;
        private double _lastElapsedTime;
        private long _lastAllocatedBytes;

        /// <summary>
        /// Each entry pairs a delta with the label passed when it was logged.
        /// </summary>
        public List<TimedValue<double>> OperationTimes { get; private set; } = new List<TimedValue<double>>();
        public List<TimedValue<double>> CpuTimes { get; private set; } = new List<TimedValue<double>>();
        public List<TimedValue<long>> AllocatedBytes { get; private set; } = new List<TimedValue<long>>();

        protected StepTracker() { }

        public static StepTracker StartNewTracker()
        {
            var tracker = new StepTracker();
            tracker.StartNew();
            return tracker;
        }

        /// <summary>
        /// New lists replace the old ones, and all three baselines start from the current readings.
        /// </summary>
        public void StartNew()
        {
            this._stopwatch = PerformanceHelper.StartStopwatch();
            this._lastElapsedTime = 0;
            this._process = PerformanceHelper.GetCurrentProcess();
            this._lastAllocatedBytes = AllocHelper.GetCurrentAllocatedBytes();
            this._lastCpuTime = PerformanceHelper.GetProcessorTime(this._process).TotalMilliseconds;

            this.OperationTimes = new List<TimedValue<double>>();
            this.CpuTimes = new List<TimedValue<double>>();
            this.AllocatedBytes = new List<TimedValue<long>>();
        }

        /// <summary>
        /// Example: logging at 80 ms and 200 ms stores 80 and 120, each with its own label.
        /// </summary>
        public double LogElapsedTime(string description)
        {
            double currentElapsedTime = PerformanceHelper.GetElapsedTime(_stopwatch).TotalMilliseconds;
            double delta = currentElapsedTime - _lastElapsedTime;
            _lastElapsedTime = currentElapsedTime;

            OperationTimes.Add(new TimedValue<double>(delta, description));

            return delta;
        }

        public double LogCpuTime(string description)
        {
            this._process.Refresh(); // Ensure accurate CPU time sampling

            double currentCpuTime = PerformanceHelper.GetProcessorTime(this._process).TotalMilliseconds;
            double delta = currentCpuTime - _lastCpuTime;
            _lastCpuTime = currentCpuTime;

            CpuTimes.Add(new TimedValue<double>(delta, description));

            return delta;
        }

        public long LogAllocatedBytes(string description)
        {
            long currentAllocatedBytes = AllocHelper.GetCurrentAllocatedBytes();
            long delta = currentAllocatedBytes - _lastAllocatedBytes;
            _lastAllocatedBytes = currentAllocatedBytes;

            AllocatedBytes.Add(new TimedValue<long>(delta, description));

            return delta;
        }

        public double GetTotalElapsedTime()
        {
            return PerformanceHelper.GetElapsedTime(this._stopwatch).TotalMilliseconds;
        }

        /// <summary>
        /// After this the process is null, so LogCpuTime needs a new StartNew first.
        /// </summary>
        public void Stop()
        {
            this._stopwatch.Stop();
            this._process?.Dispose();
            this._process = null;
        }
    }

    /// <summary>
    /// Mutable pair of a value and a description, which defaults to an empty string.
    /// </summary>
    internal class TimedValue<T>
    {
        private T _value;
        private string _description;

        public TimedValue(T value, string description = "")
        {
            this._value = value;
            this._description = description;
        }

        public T Value
        {
            get => this._value;
            set => this._value = value;
        }

        public string Description
        {
            get => this._description;
            set => this._description = value;
        }
    }

}
