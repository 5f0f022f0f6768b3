/*
 * Prepares and launches a bulk sheet-creation job inside a Revit external event. Execute reads
 * option flags that must be set before the event is raised. With template visibility on, it hands
 * a filtering service to the creator; with API duplication on, it sets up a tracker over the
 * target sheets. It then refreshes the view location cache and passes control to the shared job
 * logic in ExecuteCore. A cancellation is only traced, while any other failure first offers a
 * template-reset dialog, then traces and reports the error.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Services;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Core.Helpers;
using AlneNex.One.SheetGen.Core.Services;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Services;
using System;
using System.Collections.Generic;


namespace Support;

internal partial class CreateSheetsEvent : CreateSheetsJob<SheetInfo>
{
    /// <summary>
    /// Created only when UseApiSheetDuplication is on, so it stays null otherwise.
    /// </summary>
    private SheetCreationTracker sheetCreationTracker;
    private readonly SheetDeletionService sheetDeletionService;
    private bool _IsDelete;
    private readonly SheetAndViewCreationHelper sheetAndViewCreationHelper;
    private ViewTemplateUtils viewTemplateUtils;
    private ViewLocationService viewLocationService;

    /// <summary>
    /// Starts as an empty collection, so reading it before assignment yields no items rather than
    /// null.
    /// </summary>
    private IEnumerable<ProjectInformationParameterModel> _projectInformationToProcess = [];

    private bool _applyTemplateVisibility = false;
    private bool _useApiSheetDuplication;

    private bool _benchmarkPerformance = false;
    
    public CreateSheetsEvent(
        ISheetCreationOptions rvtSheetCreator,
        ISheetNumberValidationService sheetNumValidator,
        ICancellationManagerService cancellationManager,
        ICustomLogger logger,
        SheetDeletionService sheetDeletionService,
        ISheetFinalRenumberingService sheetFinalRenumberingService
        )
        : base(rvtSheetCreator, sheetNumValidator, cancellationManager, logger,
              sheetFinalRenumberingService)
    {
        this.sheetDeletionService = sheetDeletionService;
        sheetAndViewCreationHelper = new SheetAndViewCreationHelper();
    }

    public IEnumerable<ProjectInformationParameterModel> ProjectInformationToProcess
    {
        get => _projectInformationToProcess;
        set => _projectInformationToProcess = value;
    }

    public bool IsDelete { get => _IsDelete; internal set => _IsDelete = value; }

    // Configuration option for template visibility optimization
    public bool ApplyTemplateVisibility
    {
        get => _applyTemplateVisibility;
        set => _applyTemplateVisibility = value;
    }

    // Configuration option to toggle between API-based sheet duplication and manual creation
    public bool UseApiSheetDuplication
    {
        get => _useApiSheetDuplication;
        set => _useApiSheetDuplication = value;
    }

    // Performance benchmarking option
    public bool BenchmarkPerformance
    {
        get => _benchmarkPerformance;
        set => _benchmarkPerformance = value;
    }

    /// <summary>
    /// Short alias for the creation options object held by the base job.
    /// </summary>
    ISheetCreationOptions Creator => (ISheetCreationOptions)rvtSheetCreator;

    public override void Execute(UIApplication app)
    {
        try
        {
            var activeDoc = app.ActiveUIDocument.Document;

            if (ApplyTemplateVisibility)
            {
                // A new filtering service is fetched for each run and given to the creator before
                // ExecuteCore starts.
                viewTemplateUtils = new ViewTemplateUtils(activeDoc);
                Creator.SetViewTemplateUtils(viewTemplateUtils);
                logger?.Info("ApplyTemplateVisibilityOptimization is enabled.");
            }

            if (UseApiSheetDuplication)
            {
                // The tracker takes the target sheets and the visibility flag, so both must be set
                // before Execute runs.
                sheetCreationTracker = new SheetCreationTracker(UseApiSheetDuplication, ApplyTemplateVisibility);
            }

            viewLocationService = new ViewLocationService(activeDoc);
            // Runs before ExecuteCore, so the job starts with the cache updated for the current
            // TargetSheets.
            UpdateViewLocationServiceCache(Creator, TargetSheets);
            ExecuteCore(app);
        }
        catch (OperationCanceledException oce)
        {
            // Cancellation ends the run without a dialog; it is only traced.
            logger?.Error(oce);
        }
        
        catch (Exception e)
        {

            // Offers a Reset Templates action, with CleanUp and CatchException as its handlers,
            // before the error is traced and shown.
            var closed = ShowActionDialog(app.ActiveUIDocument.Document, 
                "Reset Templates", CleanUp, CatchException);
            logger?.Error(e);
            // The error message is shown after the reset dialog closes.
            ShowError(AlneNex.One.SheetGen.Labels.UnhandledExceptionMessage, e, true);
        }

    }
}
