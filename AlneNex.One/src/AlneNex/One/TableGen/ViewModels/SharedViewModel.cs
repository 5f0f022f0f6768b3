/*
 * What the tool's windows share: the open project's document and the links the add dialog made,
 * waiting for the main window to take them into its list.
 */
using System.Collections.Generic;
using AlneNex.One.TGDatabaseLayer;
using Autodesk.Revit.DB;

namespace AlneNex.One.TableGen.ViewModels
{
    public static class SharedViewModel
    {
        public static List<SelectedExcel> TablesToAdd { get; } = new List<SelectedExcel>();

        public static Document Document { get; set; }
    }
}
