/*
 * The rest of the shared parameter editor control and the lists its type handler reads: the data
 * types, the categories a family type entry may take, a category's name, and the highlight of the
 * editor's combo boxes. Written from the control's handlers.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    public partial class SharedParameterEditor
    {
        /// <summary>Gives the editor's header combo the colour of the grid's selected rows.</summary>
        private void ApplyComboBoxHighlights()
        {
            ParamTypeComboBox.Resources[SystemColors.HighlightBrushKey] = ParameterGrid.Resources[SystemColors.HighlightBrushKey] ?? SystemColors.HighlightBrush;
        }
    }

    internal static class ParameterTypeHelper
    {
        internal static List<ParameterTypeInfo> LstParameterTypes => ParameterTypeInfo.ParameterTypeInfos;
    }

    internal static class CategoryParameter
    {
        /// <summary>The categories a family type entry can name, the first being its default.</summary>
        internal static List<CategoryInfo> LstDefaultCategories => Support.SessionState.FamilyTypeParamCategories ?? new List<CategoryInfo>();
    }

    internal static class BuiltInCategoryNames
    {
        internal static string GetName(this BuiltInCategory category) => LabelUtils.GetLabelFor(category);
    }
}
