/*
 * The dockable Selections Manager pane (written from the commands that register, toggle and
 * monitor it): the Guid it is registered under, its title, and the list it shows, kept here apart
 * from the page so the monitors can keep the list in step with the document.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels;

namespace AlneNex.One.OneFilter.Views.Dockable
{
    public static class SelectionsManagerPane
    {
        public static readonly Guid PaneGuid = new Guid("c7d4a0e2-3f5b-4e8a-9b61-2a7e5f0d9c34");

        public const string Title = "Selections Manager";

        public static DockablePaneId PaneId => new DockablePaneId(PaneGuid);

        /// <summary>
        /// The list the pane shows; set when the pane is registered.
        /// </summary>
        public static RuleBasedFiltersViewModel Filters { get; set; }

        /// <summary>
        /// The document the list was built on.
        /// </summary>
        public static Document Document { get; set; }

        /// <summary>
        /// Brings the pane's list up to date with the active document, if the pane has a list.
        /// </summary>
        public static void SyncWithDocument()
        {
            Filters?.SyncWithDocument();
        }
    }
}
