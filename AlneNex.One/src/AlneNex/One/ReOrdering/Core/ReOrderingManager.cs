/*
 * Session-wide entry points of the reordering tool: its logger, and the window handling that the
 * command sets up before it opens the main window. SetWindow records the host session, so the
 * tool's dialogs can be owned by the main window, or by the host's own window while the main
 * window is not open.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;
using Support;

namespace AlneNex.One.ReOrdering.Core;

public static class ReOrderingManager
{
    private static IntPtr _hostWindowHandle;

    public static ICustomLogger Logger => AppState.LoggerInstance;

    public static void SetWindow(UIApplication uiApplication)
    {
        _hostWindowHandle = uiApplication.MainWindowHandle;
        AppState.ActiveUIDocument = uiApplication.ActiveUIDocument;
    }

    /// <summary>
    /// Gives a dialog its owner: the main window when it is open and is not the dialog itself,
    /// otherwise the host's window.
    /// </summary>
    public static void SetWindowOwner(Window window)
    {
        var mainWindow = AppState.MainWindow;
        if (mainWindow != null && !ReferenceEquals(mainWindow, window) && mainWindow.IsLoaded)
        {
            window.Owner = mainWindow;
            return;
        }

        if (_hostWindowHandle != IntPtr.Zero)
        {
            new WindowInteropHelper(window).Owner = _hostWindowHandle;
        }
    }
}
