/*
 * Lets a transaction commit without warning prompts. Every warning-severity failure is deleted and
 * the commit proceeds; errors are left untouched.
 */
using Autodesk.Revit.DB;

namespace Support
{
    internal class WarningDeleter : IFailuresPreprocessor
    {
        public WarningDeleter()
        {
        }

        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            var pendingMsgs = failuresAccessor.GetFailureMessages();
            // With no messages there is nothing to handle, so normal processing continues.
            if (pendingMsgs.Count == 0)
                return FailureProcessingResult.Continue;

            foreach (FailureMessageAccessor m in pendingMsgs)
            {
                if (m.GetSeverity() == FailureSeverity.Warning)
                    failuresAccessor.DeleteWarning(m);
            }
            return FailureProcessingResult.ProceedWithCommit;
        }
    }
}
