/*
 * Holds one process-wide list of views reports in a static field, shared by every caller; the
 * setter swaps in a whole new list.
 */
using Autodesk.Revit.DB;
using AlneNex.RoomPro.Models;
using System.Collections.Generic;

namespace Support
{
    /// <summary>
    /// This class holds the views reports which 
    /// are used in other classes.
    /// </summary>
    static class ReportStore
    {
        #region Fields

        static List<ViewsReport> _reports = new List<ViewsReport>();

        #endregion

        internal static List<ViewsReport> Reports { get => _reports; set => _reports = value; }
    }
}
