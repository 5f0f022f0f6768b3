/*
 * Keeps a document and passes SubscribeFailures or UnsubscribeFailures as a delegate to
 * ExternalEventDispatcher.Raise.
 */
using Autodesk.Revit.DB;

namespace Support
{
    internal partial class FailureNotifier
    {
        private readonly Document _document;

        public FailureNotifier(Document document)
        {
            _document = document;
        }

        public void RaiseSubscribeFailures() => ExternalEventDispatcher.Raise(SubscribeFailures);

        public void RaiseUnsubscribeFailures() => ExternalEventDispatcher.Raise(UnsubscribeFailures);
    }
}
