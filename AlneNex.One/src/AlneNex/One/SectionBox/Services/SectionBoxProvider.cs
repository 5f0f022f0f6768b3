/*
 * Turns dialog choices into queued section box requests that run on the shared external event.
 * ApplySectionBox builds settings from the elements fixed at construction and the chosen view,
 * queues a Create event and raises it. When that event reports success, the completion handler
 * forwards the duplicated view, if any, as a ViewInfo through TaskFinished. ToggleSectionBox
 * queues a Toggle event with fresh settings and attaches no completion handler.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Revit;
using AlneNex.One.Revit.Interfaces;
using AlneNex.One.Revit.SectionBox.Models;
using AlneNex.One.Revit.SectionBox.Static.Extensions;
using AlneNex.One.SectionBox.ExternalEvents;
using AlneNex.One.SectionBox.Interfaces;
using AlneNex.One.SectionBox.Models;
using AlneNex.One.SectionBox.Models.Enums;
using Support;
using System.Collections.Generic;

namespace AlneNex.One.SectionBox.Services;

public class SectionBoxProvider : ISectionBoxProvider
{
    #region Fields

    private readonly string _pluginName;
    /// <summary>
    /// Elements to crop around, fixed for this provider's lifetime and passed into every Create
    /// request.
    /// </summary>
    private readonly List<Element> _elements;
    private readonly ICustomLogger _logger;
    #endregion Fields

    #region Constructor

    public SectionBoxProvider(string pluginName, List<Element> elements, ICustomLogger logger)
    {
        _pluginName = pluginName;
        _elements = elements;
        _logger = logger;
    }

    #endregion Constructor

    #region ISectionBoxProvider

    public event TaskFinishedDelegate TaskFinished;

    public void ApplySectionBox(IDataService dataService, ViewInfo selectedView, string duplicateName, bool IsolateChecked, double buffer)
    {
        var document = dataService.Context.Document;
        var sbSetting = new SectionBoxSettings();
        sbSetting.SetElements(_elements);
        sbSetting.SetView(document.GetElement(new ElementId(selectedView.Id)) as View3D);

        // When the stored id no longer resolves to a View3D, the as-cast yields null, so the
        // method shows a message and returns before any event is queued.
        if (sbSetting.GetView() == null)
        {
            SnackbarHelpers.ShowGenericMessageWithDelay("There is no Element selected to crop", 250);
            return;
        }

        sbSetting.SectionBoxBuffer(buffer);
        // A blank or whitespace name means no duplicate, so "  " gives false and "Copy 1" gives
        // true.
        var isDuplicate = !string.IsNullOrWhiteSpace(duplicateName);
        var eventInfo = new SectionBoxEvent(sbSetting, SectionBoxCommand.Create, isDuplicate, duplicateName, IsolateChecked)
        {
            TransactionNamePrefix = $"{_pluginName}_Create SectionBox"
        };
        eventInfo.LogPrefix = _pluginName + "_";
        eventInfo.Logger = _logger;
        RevitController.Instance.ExternalEventManager.AddRequest(eventInfo);
        var externalEventRequest = RevitController.Instance.ExternalEvent.Raise();
        eventInfo.TaskFinished += SectionBoxCropRequest_Completed;
    }

    /// <summary>
    /// Ignores failed results and args of other types; on success it passes null when no view was
    /// duplicated, so subscribers must accept null.
    /// </summary>
    private void SectionBoxCropRequest_Completed(ITaskFinishedArgs e)
    {
        if (e is not SectionBoxTaskFinishedArgs args)
            return;
        if (!args.IsSuccess)
            return;
        ViewInfo newView = null;
        if (args.DuplicatedView != null)
        {
            newView = new ViewInfo()
            {
                Id = args.DuplicatedView.Id.Value,
                Name = args.DuplicatedView.Name,
            };
        }

        TaskFinished?.Invoke(newView);
    }

    public void ToggleSectionBox(IDataService dataService)
    {
        // Toggle sets no view or elements here and subscribes no handler, so this provider's
        // TaskFinished is never raised for a toggle.
        var eventInfo = new SectionBoxEvent(new SectionBoxSettings(), SectionBoxCommand.Toggle)
        {
            TransactionNamePrefix = $"{_pluginName}_Toggle Section Box"
        };
        eventInfo.Logger = _logger;
        RevitController.Instance.ExternalEventManager.AddRequest(eventInfo);
        var externalEventRequest = RevitController.Instance.ExternalEvent.Raise();
    }
    #endregion ISectionBoxProvider
}
