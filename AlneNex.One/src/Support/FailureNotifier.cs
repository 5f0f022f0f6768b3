/*
 * The rest of FailureNotifier: while subscribed, the warnings raised in its document are deleted
 * during failure processing, so the health run shows no warning prompts; errors are left to Revit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Support
{
    internal partial class FailureNotifier
    {
        private void SubscribeFailures()
        {
            _document.Application.FailuresProcessing -= OnFailuresProcessing;
            _document.Application.FailuresProcessing += OnFailuresProcessing;
        }

        private void UnsubscribeFailures()
        {
            _document.Application.FailuresProcessing -= OnFailuresProcessing;
        }

        private void OnFailuresProcessing(object sender, FailuresProcessingEventArgs args)
        {
            FailuresAccessor failures = args.GetFailuresAccessor();
            if (!failures.GetDocument().Equals(_document))
                return;
            foreach (FailureMessageAccessor message in failures.GetFailureMessages(FailureSeverity.Warning))
                failures.DeleteWarning(message);
        }
    }
}
