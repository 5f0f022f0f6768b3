/*
 * Re-saves a spreadsheet through the installed Excel application using late-bound COM calls. It
 * starts a hidden instance with alerts off, opens the file, closes it with saving on, quits, and
 * releases the COM objects. It returns true on success and false after any exception, which is
 * logged.
 */
using System;
using System.Reflection;
using AlneNex.One.Commons.Interfaces;
using System.Data.Common;

namespace AlneNex.One.Commons.Excel
{
    public static class InteropUtility
    {
        internal static bool SaveExcel(string fileName, ICustomLogger logger)
        {
            logger.Enter();
            try
            {
                // If no Excel ProgID is registered, GetTypeFromProgID returns null, CreateInstance
                // throws, and the method returns false.
                var excel = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
                excel.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, excel, new object[] { false });
                // With alerts off, Excel shows no confirmation prompts that would otherwise wait
                // for a user during open or close.
                excel.GetType().InvokeMember("DisplayAlerts", BindingFlags.SetProperty, null, excel, new object[] { false });
                logger.Log($"Interop Excel version: {excel.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, excel, null)}");

                var workBooks = excel.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, excel, null);
                var workBook = workBooks.GetType().InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null, workBooks, new object[] { fileName });

                // The arguments map to Workbook.Close's SaveChanges, Filename and RouteWorkbook,
                // so the file is written back under its existing name.
                workBook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, workBook, new object[] { true, Type.Missing, Type.Missing });

                excel.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, excel, new object[] { });

                // Runs pending finalizers before the final COM release, so the Excel process can
                // exit after Quit.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(workBook);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(workBooks);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excel);
            }
            catch (Exception ex)
            {
                logger.LogError(ex);
                return false;
            }
            logger.Exit();
            return true;
        }
    }
}
