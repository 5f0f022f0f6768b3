// Revit API stand-in (host program): how a transaction's failures are handled.
namespace Autodesk.Revit.DB
{
    public class FailureHandlingOptions : APIObject
    {
        internal IFailuresPreprocessor Preprocessor { get; private set; }
        internal bool ClearAfterRollback { get; private set; }
        internal bool DelayedMiniWarnings { get; private set; }
        internal bool ForcedModalHandling { get; private set; } = true;
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { Preprocessor = preprocessor; return this; }
        public IFailuresPreprocessor GetFailuresPreprocessor() => Preprocessor;
        public FailureHandlingOptions SetClearAfterRollback(bool clearAfterRollback) { ClearAfterRollback = clearAfterRollback; return this; }
        public FailureHandlingOptions SetDelayedMiniWarnings(bool delayedMiniWarnings) { DelayedMiniWarnings = delayedMiniWarnings; return this; }
        public FailureHandlingOptions SetForcedModalHandling(bool forcedModalHandling) { ForcedModalHandling = forcedModalHandling; return this; }
        public bool GetClearAfterRollback() => ClearAfterRollback;
        public bool GetDelayedMiniWarnings() => DelayedMiniWarnings;
        public bool GetForcedModalHandling() => ForcedModalHandling;
    }
}
