/*
 * The hooks the navigator calls when it is loaded: the hosting window's view model is its
 * DataContext and finishes the setup that waits for the window; the load is then written to the
 * tool's log.
 */
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.ViewModels;
using System.Windows;

namespace AlneNex.One.ReOrdering.MainFeatures.UI.UserControls;

internal static class NavigatorHooks
{
    internal static MainWindowViewModel GetViewModel(this Window window) => (MainWindowViewModel)window.DataContext;

    internal static void NotifyLoaded(this Navigator navigator) => ReOrderingManager.Logger?.Info($"{nameof(Navigator)} {navigator.Name} loaded");
}
