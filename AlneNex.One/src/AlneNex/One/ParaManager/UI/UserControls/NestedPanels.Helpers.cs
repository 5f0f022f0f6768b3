/*
 * The rest of the nested instances and nested types panels: the step that takes the applied links
 * as the grid's new starting point, the messages and option labels they show (hidden texts read
 * through holders, which give their own names), and hiding the host window's edit button. Written
 * from the panels' handlers.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AlneNex.One.ParaManager.Core.Models.Enums;
using Support;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    public partial class NestedType
    {
        /// <summary>Once the changed links are applied, they become the rows' starting point.</summary>
        public void SaveValueChangedToGrid()
        {
            foreach (var parameter in _nestedFamilies.SelectMany(f => f.Parameters).Where(p => p.UpdateStates == UpdateStates.Modified))
            {
                parameter.FirstParamId = parameter.SelectedFamilyParameter?.FamilyParameterId ?? parameter.FirstParamId;
                parameter.UpdateStates = UpdateStates.Existing;
            }
            parametersGrid.Items.Refresh();
        }
    }

    internal static class MigrateInTypeInstanceOrBothStrings
    {
        internal static string CreateInInstance => nameof(CreateInInstance);
        internal static string CreateInType => nameof(CreateInType);
        internal static string CreateInBoth => nameof(CreateInBoth);
    }

    internal static class SharedStrings
    {
        internal static string ItemIsUnSelected => nameof(ItemIsUnSelected);
        internal static string NoParametersLoaded => nameof(NoParametersLoaded);
    }

    internal static class Notification
    {
        internal static void HandleNoNestedParameterSelectedMessageBox() => AlertService.ShowNoSelectionMessage(nameof(HandleNoNestedParameterSelectedMessageBox));

        internal static void HandleDefaultMessageBox() => AlertService.ShowNoSelectionMessage(nameof(HandleDefaultMessageBox));
    }

    /// <summary>The panels' option texts by key; the keys are the texts shown.</summary>
    internal static class LanguageService
    {
        internal static string Tran(string key) => key;
    }

    internal static class ControlHelper
    {
        /// <summary>Collapses the host window's edit button, when it has one.</summary>
        internal static void HideEditButton(Window window)
        {
            if (window == null) return;
            if (FindButton(window, "EditButton") is Button button) button.Visibility = Visibility.Collapsed;
        }

        private static Button FindButton(DependencyObject parent, string name)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is Button button && button.Name == name) return button;
                if (FindButton(child, name) is Button found) return found;
            }
            return null;
        }
    }
}
