/*
 * The rest of ParameterSelectionViewModel: the dialog window it belongs to, which OkCommand
 * closes, and the group that no parameter may be exported under. Written from its callers.
 */
using System.Windows;
using AlneNex.One.ParaManager.Models;

namespace Support
{
    internal abstract partial class ParameterSelectionViewModel
    {
        public Window OwnerWindow { get; set; }

        /// <summary>The document of the session the dialog belongs to.</summary>
        public Autodesk.Revit.DB.Document Document => SessionState.Doc;
    }

    /// <summary>The "no group" group: a checked parameter under it (none set) cannot be exported.</summary>
    internal sealed class ParameterGroupHolder
    {
        internal static ParameterGroup ParameterGroup;
    }
}
