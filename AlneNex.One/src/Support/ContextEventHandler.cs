/*
 * Resets overrides on views through the visualize form as a Revit external event. It then
 * publishes the Id under the Context through the event aggregator and fires TaskFinished.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.VisualizeFeature;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.VisualizeFeature.Core;

namespace Support;

internal class ContextEventHandler(UIDocument uidoc) : ExternalEventInfo
{
    public delegate void TaskFinishedHandler();
    private readonly UIDocument uidoc = uidoc;
    private TaskFinishedHandler taskFinished;
    public event TaskFinishedHandler TaskFinished
    {
        add => taskFinished += value;
        remove => taskFinished -= value;
    }
    public long Id { get; set; }
    public Context Context { get; set; }
    public override void Execute(UIApplication app)
    {
        // With no form open nothing runs: there is no reset, no message and no TaskFinished.
        if (Program.VisualizeForm is not null)
        {
            var result = Program.VisualizeForm.ResetOverridesOnViews(uidoc);

            EventAggregator.Instance.Publish<long>(Id, Context);

            if (taskFinished != null)
            {
                taskFinished();
            }
        }
    }
}
