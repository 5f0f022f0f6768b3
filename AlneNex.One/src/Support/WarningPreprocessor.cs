/*
 * A Revit failure preprocessor that deletes every warning-severity message in a transaction. It
 * leaves errors untouched and always lets processing continue.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support;

internal class WarningPreprocessor : IFailuresPreprocessor
{
    private string _error;
    public string Error
    {
        get => _error;
        set => _error = value;
    }

    public WarningPreprocessor()
    {
    }

    public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
    {
        IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();
        if (failures.Count == 0)
        {
            return FailureProcessingResult.Continue;
        }

        foreach (FailureMessageAccessor failureMessageAccessor in failures)
        {
            FailureSeverity severity = failureMessageAccessor.GetSeverity();
            if (severity ==
                FailureSeverity.Warning)
            {
                // Each warning overwrites Error, so only the last description survives. Error is
                // never cleared, so a run without warnings keeps the earlier text.
                Error = failureMessageAccessor.GetDescriptionText();
                failuresAccessor.DeleteWarning(failureMessageAccessor);
            }
        }

        return FailureProcessingResult.Continue;
    }
}
