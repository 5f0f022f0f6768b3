/*
 * What the report window's export calls: the stamp and desktop path of the report file, its name,
 * and the writer that puts a list of rows (one column per public property) into a workbook through
 * the XlsIO library. Written from UIReport, their only caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syncfusion.XlsIO;

namespace AlneNex.One.ParaManager.UI.Windows
{
    internal static class AlneNexFileManager
    {
        /// <summary>The date and time a report file is stamped with.</summary>
        internal static string GetRevitModelStamp() => DateTime.Now.ToString("yyyyMMdd_HHmmss");

        internal static DesktopSaver SaveInDesktop() => new DesktopSaver();

        internal sealed class DesktopSaver
        {
            /// <summary>The path of a file of that name on the user's desktop.</summary>
            internal string Save(string fileName) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName);
        }
    }

    internal static class CommonMessages
    {
        /// <summary>The file name of a parameter report stamped with the given date.</summary>
        internal static string ReportValidityParameterName(string date) => nameof(ReportValidityParameterName) + "_" + date + ".xlsx";
    }

    internal static class ExcelReports
    {
        internal static class CreateScheduleEntities<T>
        {
            /// <summary>Writes a header row of the property names and one row per item; false when the file could not be written.</summary>
            internal static bool ToExcel(List<T> items, string path)
            {
                var properties = typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
                try
                {
                    using (var engine = new ExcelEngine())
                    {
                        var workbook = engine.Excel.Workbooks.Create(1);
                        var sheet = workbook.Worksheets[0];
                        for (int c = 0; c < properties.Count; c++)
                        {
                            sheet.Range[1, c + 1].Text = properties[c].Name;
                        }
                        for (int r = 0; r < items.Count; r++)
                        {
                            for (int c = 0; c < properties.Count; c++)
                            {
                                sheet.Range[r + 2, c + 1].Text = properties[c].GetValue(items[r])?.ToString() ?? string.Empty;
                            }
                        }
                        workbook.SaveAs(path);
                    }
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }
    }
}
