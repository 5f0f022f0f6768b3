/*
 * The rest of VisualizeControlViewModel: the window the tab lives in, the toolbar flags that
 * follow the rows and the scope, the search that the row and category filters use, the
 * elements that isolation can't take, and the clearing of the rows' selection that the main
 * window asks for.
 */
using System;
using System.Windows;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public partial class VisualizeControlViewModel
    {
        private bool _isStatusCountActive;
        private bool _isSearchBoxActive;
        private bool _isSelectionControlActive;
        private bool _isElementsOptionEnabled = true;

        /// <summary>
        /// The window hosting the tab; dialogs opened by the tab are owned by it.
        /// </summary>
        public Window Owner { get; set; }

        public bool IsStatusCountActive
        {
            get => _isStatusCountActive;
            set { _isStatusCountActive = value; OnPropertyChanged(); }
        }

        public bool IsSearchBoxActive
        {
            get => _isSearchBoxActive;
            set { _isSearchBoxActive = value; OnPropertyChanged(); }
        }

        public bool IsSelectionControlActive
        {
            get => _isSelectionControlActive;
            set { _isSelectionControlActive = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Off while a profile is applied, so the scope can't change under it.
        /// </summary>
        public bool IsElementsOptionEnabled
        {
            get => _isElementsOptionEnabled;
            set { _isElementsOptionEnabled = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Whether the text holds the searched text, whatever the case.
        /// </summary>
        private static bool ContainsText(string text, string search) =>
            text != null && text.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;

        /// <summary>
        /// An element that can't be hidden in the active view, so temporary isolation can't take it.
        /// </summary>
        private bool IsUnsupportedElement(ElementId id) => !(_document.GetElement(id)?.CanBeHidden(_document.ActiveView) ?? false);

        /// <summary>
        /// The main window's Loaded clears (true) the rows' selection left from before, then sets
        /// the selection controls from the rows.
        /// </summary>
        public void UpdateSelectionHighlightComponent(bool clearSelection)
        {
            if (clearSelection)
            {
                foreach (var collection in Collections)
                {
                    collection.IsSelected = false;
                }
            }

            ToggleSelectionControls();
        }
    }
}
