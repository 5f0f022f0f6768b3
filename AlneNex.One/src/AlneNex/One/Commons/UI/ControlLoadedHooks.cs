/*
 * What the sheet manager's and the filter tool's controls do when they load (written from their
 * Loaded handlers): they read the view model of the window they sit in, have its [BindableMethod]
 * commands bound before their own bindings ask for them, and log that they loaded.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One;

internal static class ControlLoadedHooks
{
    internal static ViewModelBase GetViewModel(this Window window) => window?.DataContext as ViewModelBase;

    internal static void InitializeViewModel(this ViewModelBase viewModel) => _ = viewModel?.Commands;

    internal static void NotifyLoaded(this Control control) =>
        GeneralFunction.GetService<ICustomLogger>()?.Info($"{control.GetType().Name} {control.Name} loaded");
}
