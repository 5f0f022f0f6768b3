/*
 * Toggles the visibility of all point clouds in the active view of a project document and refuses
 * family documents with a message. It splits the clouds into those hidden and those visible in the
 * active view. If any are hidden, all of those are unhidden; otherwise all visible ones are
 * hidden. Everything happens in one transaction named "PointKit_Hide", so a mixed state first
 * reveals every cloud and a second run hides them all.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.PointKit.Core.Helpers;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.PointKit.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    public class HideCommand : ExternalCommandBase
    {
        public HideCommand()
        {
            _pluginInfo = new()
            {
                GUID = GUIDProvider.GetImportGuid(),
                GroupGuid = nameof(Description)
            };
        }

        public override Result Execute()
        {
            var uiDoc = _uiApp.ActiveUIDocument;

            Description.Log();

            var doc = uiDoc.Document;

            if (doc.IsFamilyDocument)
            {
                bool result = Notifier.ShowMessageModeless(LanguageDictionary.TaskDialogMessageNotAvailableInFamilyDocument, Utilities.ActiveWindow);
                return Result.Failed;
            }

            // This collector has no view id, so it finds clouds across the whole document,
            // including those already hidden in the active view, which the unhide step needs.
            List<Element> pointClouds = new FilteredElementCollector(doc)
                .OfClass(typeof(PointCloudInstance))
                .ToList();

            if (pointClouds.Count != 0)
            {
                UIApplication uiApp = _uiApp;
                PluginContext.Initialize(uiDoc, "PointKit", uiApp);

                using (Transaction transaction = new(doc))
                {
                    var status = transaction.Start("PointKit_Hide");

                    List<ElementId> visibleIds = new();
                    List<ElementId> hiddenIds = new();

                    foreach (var element in pointClouds)
                    {
                        // IsHidden reports the element's hidden state in the given view only, so
                        // the split depends on which view is active.
                        if (element.IsHidden(doc.ActiveView))
                        {
                            hiddenIds.Add(element.Id);
                        }
                        else
                        {
                            visibleIds.Add(element.Id);
                        }
                    }

                    // show hidden point clouds first, otherwise hide the visible ones
                    if (hiddenIds.Count > 0)
                    {
                        // For example, with three clouds of which one is hidden, only that one is
                        // unhidden, leaving all three shown; nothing is hidden on this run.
                        doc.ActiveView.UnhideElements(hiddenIds);
                    }
                    else if (visibleIds.Count > 0)
                    {
                        doc.ActiveView.HideElements(visibleIds);
                    }

                    var success = transaction.Commit();
                }
            }
            else
            {
                bool result = Notifier.ShowMessageModeless(LanguageDictionary.TaskDialogMessageNoPointCloudInView, Utilities.ActiveWindow);
                return Result.Failed;
            }

            Description.Log(false);
            return Result.Succeeded;
        }
    }
}
