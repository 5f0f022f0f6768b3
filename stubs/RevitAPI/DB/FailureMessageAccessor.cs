// Revit API stand-in (host program): one failure of a transaction.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FailureMessageAccessor : APIObject
    {
        private readonly FailureSeverity severity;
        private readonly string description;
        public FailureMessageAccessor(FailureSeverity severity, string description) { this.severity = severity; this.description = description; }
        public FailureSeverity GetSeverity() => severity;
        public string GetDescriptionText() => description;
        public ICollection<ElementId> GetFailingElementIds() => new List<ElementId>();
        public bool HasResolutions() => false;
    }
}
