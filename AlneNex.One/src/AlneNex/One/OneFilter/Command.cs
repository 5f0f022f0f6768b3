/*
 * Opens the element-selection window. Execute and ExecuteForDocument both go through
 * ExecuteForApplication. The static ClearCache flag and ProjectInfoTitle persist between runs, and
 * they decide whether the filter cache, property lists and result table must be rebuilt before the
 * window is created.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.UI.Windows;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Utility.Other;
using AlneNex.One.Utility.Tracker;
using Support;
using static AlneNex.One.OneFilter.OneFilterApp;

namespace AlneNex.One.OneFilter;

[Transaction(TransactionMode.Manual)]
public class Command
    : ExternalCommandBase
{
    public Command()
    {
        _pluginInfo = new PluginInfo();
        _pluginInfo.SetName(OneFilter.Core.Config.Application.Name)
            .SetCommandId(OneFilter.Core.Config.Application.CommandGuid);
    }

    internal static bool ClearCache { get; set; }
    internal static string ProjectInfoTitle { get; set; } = "";

    public override Result Execute()
    {
        return ExecuteForApplication(_uiApp);
    }

    internal Result ExecuteForDocument(UIDocument uiDoc)
    {
        // Replacing both fields points the later steps at the given document and its application.
        _uiDoc = uiDoc;
        _uiApp = uiDoc.GetUiApplication();
        return ExecuteForApplication(_uiApp);
    }

    internal Result ExecuteForApplication(UIApplication uiApp)
    {
        // The pre-check runs before tracking starts, so a failed check records neither a start nor
        // an end.
        if (!CheckPreExecUpdate())
        {
            return Result.Failed;
        }
        uiApp.GetUiDocument().StoreSelection();
        PluginContext3.Setup(OneFilter.Core.Config.Application.Name);
        ModuleTracker.PushMethodStart(OneFilter.Core.Config.Application.CommandGuid);
        if (UI_MainWindow.CurrentMainWindow == null)
        {
            var uiDoc = UiDoc;
            CategoryRegistry.InitializePathAndCategoryDictionaries();
            var projectInfoTitle = OneFilterApp.ProjectInfoTitle(uiDoc.GetDocument());

            // Rebuilds when asked to, on the first run while the title is still empty, or when the
            // document's title differs. For example, switching from project A to project B resets
            // the cache, while the same title reuses it.
            if (ClearCache || ProjectInfoTitle == "" || ProjectInfoTitle != projectInfoTitle)
            {
                FilterCollectionCache.Reset();
                ModuleController.InitializePropertiesLists(new ElementCollector2(uiDoc.GetDocument()));
                CategoryRegistry.InitializeResultDataTable();
                _ = OneFilterApp.IsBackup(uiDoc.GetDocument());
                // The flag and title are updated only after the rebuild, so a rebuild that throws
                // is tried again on the next run.
                ClearCache = false;
                ProjectInfoTitle = projectInfoTitle;
            }

            // The active element ids seed the new selection form.
            List<ElementId> elementIds = CategoryFilters.GetSelectedElementIds(uiDoc);
            UI_MainWindow.CurrentMainWindow = new UI_MainWindow(uiDoc, elementIds, 0);
            this.ShowForm(UI_MainWindow.CurrentMainWindow);
            WindowHandler.AssignHandleWindowAndFocus(UI_MainWindow.CurrentMainWindow);
        }
        else
        {
            WindowHandler.ShowForm(UI_MainWindow.CurrentMainWindow);
        }

        ModuleTracker.PushMethodEnd(OneFilter.Core.Config.Application.CommandGuid);
        return Result.Succeeded;
    }
}
