/*
 * Stores the element ids, the mode flag and the hide/isolate choice when the handler is built, and
 * reads them only when Execute runs. Execute takes the active view of the current UI document and
 * applies exactly one temporary view change inside a named transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Revit.Enums;
using AlneNex.One.Revit;
using AlneNex.One.OneFilter.SelectionsManager.Enums;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Commons.Core;

namespace Support
{
    internal class HideIsolateHandler : ExternalEventInfo
    {
        public HideIsolateHandler(List<ElementId> elements, bool isTemporaryActive, HideIsolateType type)
        {
            this.Elements = elements;
            this.Type = type;
            this.IsTemporaryActive = isTemporaryActive;
        }

        public List<ElementId> Elements { get; set; }
        public HideIsolateType Type { get; set; }
        public bool IsTemporaryActive { get; set; }

        public override void Execute(UIApplication app)
        {
            var uiDoc = app.GetUiDocument();
            var activeView = uiDoc.ActiveView;
            using (var trans = new Transaction(uiDoc.Document, "OneFilter_Isolate/HideSelectionElements"))
            {
                var status = trans.Start();
                // IsTemporaryActive takes precedence: when true, Type and Elements are ignored and
                // the view's existing temporary hide/isolate is cleared.
                if (IsTemporaryActive) activeView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                else if (this.Type == HideIsolateType.Isolate) activeView.IsolateElementsTemporary(this.Elements);
                else activeView.HideElementsTemporary(this.Elements);
                uiDoc.RefreshActiveView();
                var st = trans.Commit();
            }
        }
    }
}
