/*
 * Registers the sheet manager's services in the secondary container for the document the command
 * starts on: the document itself, the sheet and view services of the sheets-and-views library, the
 * sheet and placeholder creators, parameter services, repositories, jobs, window services, view
 * models and dialogs. A registration made earlier for the same type is replaced and the cached value
 * lists are dropped, so a second start on another document takes that document.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Container;
using AlneNex.One.disGeneratedServiceProvider;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.Core;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models.Interfaces;
using AlneNex.One.SheetGen.UI.Windows;
using AlneNex.One.SheetGen.ViewModels;
using AlneNex.Revit.SheetsAndViews;
using Support;

namespace AlneNex.One.SheetGen.Services;

public static class SheetGenServices
{
    public static void Register(IoC container, Document document)
    {
        RegisterJobs(container, document);
        RegisterWindows(container);
    }

    /// <summary>
    /// The document, the services and the jobs that change the document; no window among them.
    /// </summary>
    internal static void RegisterJobs(IoC container, Document document)
    {
        container.Dispose();
        ParameterValuesCacheService.Reset();

        container.RegisterSingleton(document);
        container.RegisterSingleton<ICustomLogger>(_ => GeneralFunction.GetService<ICustomLogger>());

        // The sheets and views library.
        container.RegisterSingleton<IViewAuthorizingService, ViewAuthorizingService>();
        container.RegisterSingleton<ISheetLayoutService, SheetLayoutService>();
        container.RegisterSingleton<ISheetAuthoringService, SheetAuthoringService>();
        container.RegisterSingleton<TitleBlockUpdater>();

        // Models, creators and parameters.
        container.RegisterSingleton<IPlaceholderSheetSource, SheetDataCollector>();
        container.RegisterSingleton<IPlaceholderRepository, PlaceholderSheetRepository>();
        container.RegisterSingleton<ISheetParameterValueProvider, SheetParameterValueProvider>();
        container.RegisterSingleton<ISheetRenamingService, SheetRenamingService>();
        container.RegisterSingleton<ISheetRenumberingService, SheetRenumberingService>();
        container.RegisterSingleton<IViewRenamingService, ViewRenamingService>();
        container.RegisterSingleton<ISheetNumberValidationService, SheetNumberValidationService>();
        container.RegisterSingleton<ISheetFinalRenumberingService, SheetFinalRenumberingService>();
        container.RegisterSingleton<ISheetInfoParameterService, SheetInfoParameterService>();
        container.RegisterSingleton<IPlaceholderSheetParameterService, PlaceholderSheetParameterService>();
        container.RegisterSingleton<ISheetInfoCreator, SheetInfoCreator>();
        container.RegisterSingleton<IPlaceholderSheetCreator, Services.PlaceholderSheetCreator>();
        container.RegisterSingleton<UserSelectionContext>();

        // The jobs that change the document.
        container.RegisterSingleton<ICancellationManagerService, CancellationManagerService>();
        container.RegisterSingleton<ISheetCreationOptions, SheetInfoCreator2>();
        container.RegisterSingleton<ISheetFactory<PlaceholderSheet>, Support.PlaceholderSheetCreator>();
        container.RegisterSingleton<SheetDeletionService, SheetInfoDeleter>();
        container.RegisterSingleton<ISheetDeleter<PlaceholderSheet>, PlaceholderSheetAdapter>();
        container.RegisterTransient<CreateSheetsJob<SheetInfo>>(c => new CreateSheetsEvent(
            c.GetService<ISheetCreationOptions>(), c.GetService<ISheetNumberValidationService>(),
            c.GetService<ICancellationManagerService>(true), c.GetService<ICustomLogger>(),
            c.GetService<SheetDeletionService>(), c.GetService<ISheetFinalRenumberingService>()));
        container.RegisterTransient<CreateSheetsJob<PlaceholderSheet>>(c => new CreateSheetsJob<PlaceholderSheet>(
            c.GetService<ISheetFactory<PlaceholderSheet>>(), c.GetService<ISheetNumberValidationService>(),
            c.GetService<ICancellationManagerService>(true), c.GetService<ICustomLogger>(),
            c.GetService<ISheetFinalRenumberingService>()));
        container.RegisterTransient<DeleteSheetsEvent<PlaceholderSheet>>(c => new DeleteSheetsEvent<PlaceholderSheet>(
            c.GetService<ISheetDeleter<PlaceholderSheet>>(), c.GetService<ICancellationManagerService>(true)));
    }

    private static void RegisterWindows(IoC container)
    {
        // Windows and their services.
        container.RegisterSingleton<IDialogsService, DialogService>();
        container.RegisterSingleton<IReportsWindowService, ReportsWindowService>();
        container.RegisterSingleton<IRenamingWindowsService<SheetInfo>, RenamingWindowsService<SheetInfo>>();
        container.RegisterSingleton<IRenamingWindowsService<PlaceholderSheet>, RenamingWindowsService<PlaceholderSheet>>();
        container.RegisterSingleton<ISheetParametersWindowViewModel, SheetParametersViewModel>();
        container.RegisterSingleton<IPlaceholderParametersWindowViewModel, PlaceholderParametersViewModel>();
        container.RegisterSingleton<ISheetParametersWindowService, SheetParametersWindowService>();
        container.RegisterSingleton<IPlaceholderParametersWindowService, PlaceholderParametersWindowService>();
        container.RegisterSingleton<IDataGridColumnFactory>(_ => new DataGridColumnBuilder(null));
        container.RegisterSingleton<IExcelExportImportHandler, ExcelExportImportHandler>();
        container.RegisterSingleton<ICreateSheetWindowsService, CreateSheetWindowsService>();
        container.RegisterSingleton<ICreatePlaceholderWindowsService, CreatePlaceholderWindowsService>();
        container.RegisterTransient<IYesNoDialog, YesNoWindow>();
        container.RegisterTransient<INewProfile, Profiles.NewProfileDialog>();
        container.RegisterTransient<IConfirmClearCache, ConfirmClearCaching>();
        container.RegisterTransient<IRenameWindow, RenameSheetsWindow>();
        container.RegisterTransient<IBuilderWindow, BuilderWindow>();
        container.RegisterTransient<INewViewSheetSet, NewViewSheetSetWindow>();
        container.RegisterTransient<IAddToViewSheetSetWindow, AddToViewSheetSetWindow>();
        container.RegisterTransient<IExportFinished, ExportFinished>();
        container.RegisterTransient<IDuplicateSheet, DuplicateSheetWindow>();
        container.RegisterTransient<IDuplicateSheetBulk, DuplicateSheetWindow>();
        container.RegisterTransient<IDuplicateView, DuplicateViewWindow>();
        container.RegisterTransient<IParameterManager, ManageParameters>();
        container.RegisterTransient<ILoadData, LoadData>();

        // The screens.
        container.RegisterTransient<IMainWindow>(_ => mtdServiceProvider.GetService<IMainWindow>());
        container.RegisterTransient<IViewManager>(_ => mtdServiceProvider.GetService<IViewManager>());
        container.RegisterSingleton<IPlaceholdersViewModel, PlaceholdersViewModel2>();
        container.RegisterTransient<MainWindowViewModel>();
    }
}
