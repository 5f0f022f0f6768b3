/*
 * The rest of ViewRenamingService: renaming by prefix, suffix and replacement, reading a value for
 * a built name, and writing the new name onto the view row.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;

namespace Support
{
    internal partial class ViewRenamingService
    {
        public void Rename(ViewManagerView view, RenameRequest renameRequest)
        {
            ApplyViewName(view, SheetNameRules.CleanName(view.ViewName ?? "", renameRequest));
        }

        /// <summary>
        /// Name, text and separator pieces give their own text; any other piece is read from the
        /// view's parameter of that name.
        /// </summary>
        private static string GetParameterValue(ViewManagerView view, SelectionParameter parameter, List<Parameter> parameters)
        {
            switch (parameter.Type)
            {
                case SelectionParameterType.Name:
                    return view.ViewName;
                case SelectionParameterType.DummyField:
                case SelectionParameterType.DummySeparator:
                    return parameter.Name;
                case SelectionParameterType.DateTime:
                    return parameter.ToLongDate();
            }

            var rvtParameter = parameters.Find(p => p.Definition?.Name == parameter.Name);
            return rvtParameter?.AsValueString() ?? rvtParameter?.AsString() ?? string.Empty;
        }

        private static string ComposeNumberedName(string prefix, int number) => prefix + number;

        private static void ApplyViewName(ViewManagerView view, string name)
        {
            if (view.ViewName == name)
                return;
            view.ViewName = name;
            if (view.CurrentState == UpdateStates.Updated)
                view.CurrentState = UpdateStates.NameModified;
        }
    }
}
