/*
 * Reports an error caught in a filter control (written from its callers): the exception goes to the
 * shared logger with the place it was caught, and the user sees its message in a task dialog
 * under the given title.
 */
using System;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace Support;

internal static class CustomExceptionManager
{
    internal static void TaskDialogShow(string title, Exception ex, string sourceFilePath, string memberName)
    {
        GeneralFunction.GetService<ICustomLogger>()?.Error(ex, sourceFilePath, memberName);
        TaskDialog.Show(title, ex.Message);
    }
}
