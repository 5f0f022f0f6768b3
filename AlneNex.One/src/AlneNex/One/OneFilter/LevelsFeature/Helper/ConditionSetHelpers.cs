/*
 * What the Levels tab's condition and filter sets ask of their helpers (written from their
 * callers): the rows' expander list, taking a row out of its panel, an element id read back from a
 * UniqueId, an element's selection kind (0 for a level, 1 for a reference plane, as the title
 * combo counts them), and the theme and size a row takes once it is loaded in its window.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.UIUtils.Theming;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;

namespace AlneNex.One.OneFilter.LevelsFeature
{
    internal static class ConditionSetExpand
    {
        /// <summary>The view models of the rows that expand and collapse together.</summary>
        internal static List<ConditionSetViewModel> Expander { get; private set; }

        internal static void SetExpander(List<ConditionSetViewModel> rows) => Expander = rows;

        internal static void RemoveConditionSet(UIElementCollection children, UIElement row) => children.Remove(row);
    }

    internal static class UniqueId
    {
        /// <summary>A Revit UniqueId ends in the element id as eight hex digits after the last dash.</summary>
        internal static ElementId GetIdFromString(string uniqueId) =>
            new ElementId(long.Parse(uniqueId.Substring(uniqueId.LastIndexOf('-') + 1), NumberStyles.HexNumber));
    }

    internal static class SelectionTypeExtensions
    {
        internal static Category GetCategory(this Element element) => element.Category;

        internal static int ToSelectionType(this Category category) =>
            category != null && category.BuiltInCategory == BuiltInCategory.OST_Levels ? 0 : 1;
    }

    internal static class ThemeUtil
    {
        /// <summary>A window that has no style of its own takes the add-in's window style.</summary>
        internal static void SetThemeAccordingToCurrentApplicationTheme(Window window)
        {
            if (window != null && window.Style == null)
                window.Style = WindowTheme.WindowStyle;
        }
    }

    internal static class ViewUtil
    {
        /// <summary>A row added to a panel at run time takes the panel's whole width.</summary>
        internal static void HandleSizeOfUIElements(FrameworkElement element) =>
            element.HorizontalAlignment = HorizontalAlignment.Stretch;
    }
}
