/*
 * Refreshes a contains control's chosen options inside one named model transaction, then moves the
 * control to its first entry with default selection on. Errors are caught and logged, so
 * TaskFinished is still raised afterwards.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneFilter.ContainsFeature.UI.Controls;

namespace Support;

internal class MappingEventHandler : ExternalEventInfo
{
    private readonly ContainsControl _containsControl;

    private readonly Document _doc;

    public MappingEventHandler(ContainsControl containsControl, Document document)
    {
        _containsControl = containsControl;
        _doc = document;
    }

    public override void Execute(UIApplication app)
    {
        Trace.WriteEnterMethod(nameof(Execute));
        try
        {
            using var trans = new Transaction(_doc, $"{typeof(MappingEventHandler).Assembly.GetName().Name}_mapping");
            trans.Start();

            // A throw from any step here skips Commit and goes straight to the catch.
            _containsControl.UpdateSelectedOptions();
            _containsControl.SelectedIndex = 0;
            _containsControl.SetSelectedItemByDefault = true;
            trans.Commit();
        }
        catch (Exception e)
        {
            Trace.LogError(e);
        }


        // The event is null when no listener has subscribed.
        TaskFinished?.Invoke();
        Trace.WriteExitMethod(nameof(Execute));
    }

    #region Events

    public delegate void TaskFinishedHandler();

    public event TaskFinishedHandler? TaskFinished;
    #endregion Events
}
