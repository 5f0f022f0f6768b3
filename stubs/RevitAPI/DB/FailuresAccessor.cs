// Revit API stand-in (host program): the failures of a transaction; the stand-in raises none, so it is empty.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FailuresAccessor : APIObject
    {
        private readonly List<FailureMessageAccessor> messages = new List<FailureMessageAccessor>();
        public FailuresAccessor(Document document) { Document = document; }
        public Document Document { get; }
        public Document GetDocument() => Document;
        public IList<FailureMessageAccessor> GetFailureMessages() => messages;
        public IList<FailureMessageAccessor> GetFailureMessages(FailureSeverity severity) => messages.FindAll(m => m.GetSeverity() == severity);
        public FailureSeverity GetSeverity() => messages.Count == 0 ? FailureSeverity.None : FailureSeverity.Warning;
        public void DeleteWarning(FailureMessageAccessor failure) => messages.Remove(failure);
        public void DeleteAllWarnings() => messages.RemoveAll(m => m.GetSeverity() == FailureSeverity.Warning);
        public void ResolveFailure(FailureMessageAccessor failure) => messages.Remove(failure);
        public string GetTransactionName() => string.Empty;
        public FailureHandlingOptions GetFailureHandlingOptions() => new FailureHandlingOptions();
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { }
    }
}
