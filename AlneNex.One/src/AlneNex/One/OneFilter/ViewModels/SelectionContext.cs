/*
 * The window a view model of the filter window works for (written from its callers: the main
 * window's and the tabs' view models store it when built and read it back when a button publishes
 * to the other tabs), and the export choice put back after an export.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;

namespace AlneNex.One.OneFilter.ViewModels
{
    internal static class SelectionContext
    {
        private static readonly ConditionalWeakTable<ViewModelBase, Window> Windows = new();

        internal static void SetSelectionContext(this ViewModelBase viewModel, Window window) => Windows.AddOrUpdate(viewModel, window);

        internal static Window GetSelectionContext(this ViewModelBase viewModel) => Windows.TryGetValue(viewModel, out var window) ? window : null;

        internal static void UpdateExportAction(this ControlViewModel viewModel, ExportActionViewModel action) => viewModel.SelectedExportAction = action;
    }
}
