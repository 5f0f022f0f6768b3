// Revit API stand-in (host program): the failures of a transaction are being processed.
namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : RevitAPIPreEventArgs
    {
        private readonly FailuresAccessor accessor;
        private FailureProcessingResult result = FailureProcessingResult.Continue;
        public FailuresProcessingEventArgs(FailuresAccessor failuresAccessor) { accessor = failuresAccessor; }
        public FailuresAccessor GetFailuresAccessor() => accessor;
        public FailureProcessingResult GetProcessingResult() => result;
        public void SetProcessingResult(FailureProcessingResult value) { result = value; }
    }
}
