/*
 * Window and file helpers of PointKit's commands. A window given to SetWindowOwner is owned by
 * Revit's main window and stays the ActiveWindow, the one messages and later steps come back to,
 * until it closes; it is handed out as an OwnedWindow, so that code passing it on needs no window
 * type of its own. The temp family files are the .rfa files ImportCommand saves in the PointKit
 * temp folder under the user's documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class Utilities
    {
        internal static OwnedWindow ActiveWindow { get; private set; }

        internal static string TempFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "AlneNex", Constants.FamilyName_PointKit, "Temp");

        internal static void SetWindowOwner(UIApplication uiApplication, Window window)
        {
            new WindowInteropHelper(window).Owner = uiApplication.MainWindowHandle;
            var owned = new OwnedWindow(window);
            ActiveWindow = owned;
            window.Closed += (sender, args) =>
            {
                if (ActiveWindow == owned) ActiveWindow = null;
            };
        }

        internal static List<string> GetTempFamilyFiles()
        {
            return Directory.Exists(TempFolder) ? Directory.GetFiles(TempFolder, "*.rfa").ToList() : new List<string>();
        }

        /// <summary>
        /// Deletes the files whose name holds the given text.
        /// </summary>
        internal static void DeleteFiles(IEnumerable<string> files, string name)
        {
            foreach (var file in files.Where(f => Path.GetFileName(f).Contains(name)).ToList())
            {
                File.Delete(file);
            }
        }

        internal static View3D GetView3D(Element element)
        {
            return element as View3D;
        }
    }

    /// <summary>
    /// A tool window owned by Revit's main window.
    /// </summary>
    internal sealed class OwnedWindow
    {
        internal OwnedWindow(Window window)
        {
            Window = window;
        }

        internal Window Window { get; }

        internal bool Activate() => Window.Activate();
    }
}
