/*
 * The window services of the sheet manager: the reports of a failed run, the rename and the name
 * and number builder dialogs, and the parameters dialogs of the sheet and placeholder grids. Each
 * builds the dialog over its view model, shows it modally and returns its result.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.ViewModels;
using Support;

namespace AlneNex.One.SheetGen.Services
{
    /// <summary>
    /// Lists the reports' messages to the user.
    /// </summary>
    public class ReportsWindowService : IReportsWindowService
    {
        public void ShowWindow<TReport>(ICollection<TReport> reports) where TReport : Report
        {
            if (reports == null || reports.Count == 0)
                return;
            var lines = reports.Select(r => r switch
            {
                Models.FailedSheetReport sheet => $"{sheet.SheetNumber} {sheet.SheetName}: {sheet.Warning}",
                Models.FailedSheetSetReport set => $"{set.SheetSetName}: {set.Warning}",
                Models.FailedViewReport view => $"{view.ViewName}: {view.Warning}",
                _ => r.ToString()
            });
            ShowMessage.Show(string.Join("\n", lines));
        }
    }

    /// <summary>
    /// The rename dialog works on the sheets directly; the builders edit them through their
    /// parameter editors.
    /// </summary>
    public class RenamingWindowsService<TSheet> : IRenamingWindowsService<TSheet> where TSheet : ISheetModel
    {
        private readonly ISheetRenamingService _renamingService;
        private readonly ISheetRenumberingService _renumberingService;
        private readonly IPlaceholderRepository _placeholderRepository;

        public RenamingWindowsService(ISheetRenamingService renamingService, ISheetRenumberingService renumberingService, IPlaceholderRepository placeholderRepository)
        {
            _renamingService = renamingService;
            _renumberingService = renumberingService;
            _placeholderRepository = placeholderRepository;
        }

        public bool? ShowSheetRenamingDialog(IEnumerable<TSheet> sheetsToRename)
        {
            var window = ContainerHolder.SecondaryContainer.GetService<IRenameWindow>(false);
            window.FeatureSource = FeatureSource.SheetList;
            window.DataContext = new SheetRenameViewModel(sheetsToRename.Cast<ISheetModel>().ToList(), _renamingService);
            return window.ShowDialog();
        }

        public bool? ShowBuildSheetNameDialog(IEnumerable<TSheet> sheetsToRename)
        {
            var editor = new SheetRenamer<TSheet>(_renamingService) { ItemsToHandle = sheetsToRename.ToList() };
            return ShowBuilder(editor, false);
        }

        public bool? ShowBuildSheetNumberDialog(IEnumerable<TSheet> sheetsToRenumber)
        {
            var editor = new SheetNumberingEditor<TSheet>(_renumberingService, _placeholderRepository) { ItemsToHandle = sheetsToRenumber.ToList() };
            return ShowBuilder(editor, true);
        }

        private static bool? ShowBuilder(object editor, bool isBuildNumber)
        {
            var window = ContainerHolder.SecondaryContainer.GetService<IBuilderWindow>(false);
            window.IsBuildNumber = isBuildNumber;
            window.DataContext = editor;
            return window.ShowDialog();
        }
    }

    /// <summary>
    /// Shows the parameters dialog over the sheet kind's view model.
    /// </summary>
    public class ParametersWindowService<TSheet> : IParametersWindowService<TSheet> where TSheet : SheetModelBase
    {
        private readonly IParametersWindowViewModel _viewModel;

        public ParametersWindowService(IParametersWindowViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public bool? ShowWindow() => new SheetsParameters(_viewModel).ShowDialog();
    }

    public class SheetParametersWindowService : ParametersWindowService<SheetInfo>, ISheetParametersWindowService
    {
        public SheetParametersWindowService(ISheetParametersWindowViewModel viewModel) : base(viewModel)
        {
        }
    }

    public class PlaceholderParametersWindowService : ParametersWindowService<PlaceholderSheet>, IPlaceholderParametersWindowService
    {
        public PlaceholderParametersWindowService(IPlaceholderParametersWindowViewModel viewModel) : base(viewModel)
        {
        }
    }
}
