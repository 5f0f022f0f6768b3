/*
 * Keeps a document and passes SubscribeFailures or UnsubscribeFailures as a delegate to
 * GenericExternalEventInfo.Raise, so they run in Revit's API context.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core;

namespace Support
{
    internal partial class FailureNotifier
    {
        private readonly Document _document;

        public FailureNotifier(Document document)
        {
            _document = document;
        }

        public void RaiseSubscribeFailures() => GenericExternalEventInfo.Raise(_ => SubscribeFailures());

        public void RaiseUnsubscribeFailures() => GenericExternalEventInfo.Raise(_ => UnsubscribeFailures());
    }
}
