/*
 * The rest of FamilyWindow: its view models (which the families and nested panels bind to), the
 * log its code writes through, the values of a family parameter in the family's current type, and
 * the edit state of its grid. Written from the window's code and the panels it hosts.
 */
using System.Linq;
using System.Windows.Controls;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ViewModels;
using Autodesk.Revit.DB;
using Support;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class FamilyWindow
    {
        public TransferParameterModel TransferParameterModel => transferParameterDataModel;

        /// <summary>The parameters tab's model, which the nested panels report their status to.</summary>
        public FamilyParameterModel FamilyParameterModel => powerBiFamilyParameterDataModel;
    }

    /// <summary>The tool's services: its log.</summary>
    internal static class Svc
    {
        internal static ICustomLogger Logger => SessionState.LoggerInstance;
    }

    internal static class FamilyWindowExtensions
    {
        internal static void SetLogger(this AlneNexWindow window, ICustomLogger logger) => window.LoggerInstance = logger;

        internal static void LogStart(this ICustomLogger logger) => logger?.Enter();

        internal static void LogEnd(this ICustomLogger logger) => logger?.Exit();

        /// <summary>The grid has a cell in edit.</summary>
        internal static bool IsEditing(this DataGrid grid) =>
            grid.CurrentCell.Column != null && grid.CurrentCell.Column.GetCellContent(grid.CurrentCell.Item)?.Parent is DataGridCell cell && cell.IsEditing;
    }

    /// <summary>The value a family parameter has in the family's current type.</summary>
    internal static class FamilyParameterValues
    {
        internal static void Read(Document document, FamilyParameter parameter, ParameterInfo row)
        {
            var type = document.FamilyManager.CurrentType ?? document.FamilyManager.Types.Cast<FamilyType>().FirstOrDefault();
            if (type == null || !type.HasValue(parameter)) return;
            var value = parameter.StorageType == StorageType.String ? type.AsString(parameter) : type.AsValueString(parameter);
            row.Value = value;
            row.InitialValue = value;
        }
    }
}
