/*
 * Runs when Revit raises the external event and builds or refreshes a legend view inside one
 * transaction. It either reuses a view supplied through UpdatedLegendView or has the legend
 * creator produce a new one, names the view only when it is new, applies the requested scale, and
 * then draws the stored inputs into it. The legend creator's progress and finish events are
 * forwarded to this object's own subscribers.
 */
namespace Support
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using AlneNex.One.Commons;
    using AlneNex.One.Commons.Core;
    using AlneNex.One.Commons.Interfaces;
    using AlneNex.One.Commons.VisualizeFeature.Models;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class VisualizationExternalEvent : ExternalEventInfo, IDocumentValidator
    {
        private readonly LegendCreator legendCreator;
        private readonly List<DrawingInput> inputs;
        private readonly string viewName;
        private readonly UIDocument uiDocument;
        private readonly bool isCustomStyle;
        private View legendView;
        private readonly int viewScale;
        private ICustomLogger customLogger;
        private View updatedLegendView;

        public event TaskFinishedHandler TaskFinished;

        public event ReadProgressHandler ReadProgress;

        public VisualizationExternalEvent(UIDocument uidoc, List<DrawingInput> inputs, string viewName, int viewScale, bool isCustomStyle, ICustomLogger customLogger)
        {
            this.uiDocument = uidoc;
            this.legendCreator = new LegendCreator(this.uiDocument);
            this.inputs = inputs;
            this.viewName = viewName;
            this.isCustomStyle = isCustomStyle;
            this.viewScale = viewScale;
            this.customLogger = customLogger;
        }

        /// <summary>
        /// Returns false for every document handler.
        /// </summary>
        public bool IsValid(ActiveDocumentHandler documentHandler)
        {
            return false;
        }

        public View UpdatedLegendView
        {
            get => this.updatedLegendView;
            internal set => this.updatedLegendView = value;
        }

        public override void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            // These lines copy the delegates subscribed to this object at the moment Execute runs,
            // so listeners must be attached before that.
            this.legendCreator.TaskFinished += this.TaskFinished;
            this.legendCreator.ReadProgress += this.ReadProgress;
            using (Autodesk.Revit.DB.Transaction transaction = new Autodesk.Revit.DB.Transaction(this.uiDocument.Document))
            {
                transaction.Start(GetName());
                // This object is passed in before the legend work, and
                // no validator is set after it, both inside the same transaction.
                GeneralFunction.Container.GetService<ActiveDocumentHandler>(false).DocumentValidator = this;
                // A preset legend view keeps its existing name; only a newly created view is given
                // viewName.
                if (this.UpdatedLegendView != null)
                {
                    this.legendView = this.UpdatedLegendView;
                    this.uiDocument.Document.Delete(new FilteredElementCollector(this.uiDocument.Document, this.UpdatedLegendView.Id).Where(e => e.OwnerViewId == this.UpdatedLegendView.Id).Select(e => e.Id).ToList());
                }
                else
                {
                    ElementId elementId = this.legendCreator.CopyLegendView();
                    this.legendView = (this.uiDocument.Document.GetElement(elementId) as View);
                    if (this.legendView != null)
                    {
                        this.legendView.Name = this.viewName;
                    }
                }

                if (this.legendView != null)
                {
                    this.legendView.Scale = this.viewScale;
                }

                // This call runs even when no legend view was obtained, in which case legendView
                // is null.
                this.legendCreator.CreateLegend(this.legendView, this.inputs, this.isCustomStyle);
                GeneralFunction.Container.GetService<ActiveDocumentHandler>(false).DocumentValidator = null;
                // If any step above throws, the transaction is disposed without being committed,
                // and Revit rolls back its changes.
                transaction.Commit();
            }
        }
    }
}
