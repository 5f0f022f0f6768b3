// Revit API stand-in (host program): Revit's message box. Nothing is shown here; each message is
// written to standard error and kept in Shown so that a caller can see what Revit would have shown.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public class TaskDialog
    {
        public static List<string> Shown { get; } = new List<string>();

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Shown.Add(title + ": " + mainInstruction);
            Console.Error.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }

        // Nobody answers here, so a question with buttons is closed unanswered.
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            Shown.Add(title + ": " + mainInstruction);
            Console.Error.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            return TaskDialogResult.None;
        }
    }
}
