/*
 * Creates one regular drawing sheet per call inside its own sub-transaction, then brings the new
 * sheet's data back into the SheetInfo model. Create wraps the creation step so that a failed or
 * uncommittable result is rolled back. Only after a commit does it copy parameters and revisions,
 * sync the name, refresh the stored sheet details and update the title block. The layout,
 * authoring, location and title-block services and the per-sheet details dictionary are held here
 * for the partial class's other members.
 */
using System.Collections.Generic;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.Revit.SheetsAndViews;

namespace Support;

internal partial class SheetInfoCreator2 : SheetCreatorBase<SheetInfo>, ISheetCreationOptions, ISheetFactory<SheetInfo>
{
    private readonly ISheetLayoutService _sheetLayoutService;
    private readonly ISheetAuthoringService _sheetAuthService;
    private readonly Dictionary<long, SheetDetails> _sheetCreationContexts;
    private readonly AlneNex.One.SheetGen.Core.Services.ViewLocationService _viewLocationService;
    private readonly TitleBlockUpdater _titleBlockUpdateService;
    private AlneNex.One.SheetGen.Core.Helpers.ViewTemplateUtils _viewTemplateUtils;
    private bool _useApiSheetDuplication = false;

    public SheetInfoCreator2(
        Autodesk.Revit.DB.Document document,
        ISheetLayoutService sheetLayoutService,
        ISheetAuthoringService sheetAuthService,
        TitleBlockUpdater titleBlockUpdateService)
    : base(document)
    {
        _sheetLayoutService = sheetLayoutService;
        _sheetAuthService = sheetAuthService;
        _sheetCreationContexts = new Dictionary<long, SheetDetails>();
        _viewLocationService = new AlneNex.One.SheetGen.Core.Services.ViewLocationService(document);
        _titleBlockUpdateService = titleBlockUpdateService;
    }

    public bool UseApiSheetDuplication
    {
        get { return _useApiSheetDuplication; }
        set { _useApiSheetDuplication = value; }
    }

    public override SheetCreationResult<SheetInfo> Create(SheetInfo sheetInfo)
    {
        SheetCreationResult<SheetInfo> result = new SheetCreationResult<SheetInfo>(sheetInfo);

        // The sub-transaction may come back null, and then this method neither commits nor rolls
        // back.
        StartSubTransaction(sheetInfo, out Autodesk.Revit.DB.SubTransaction subTransaction);
        try
        {
            result = CreateSheet(sheetInfo);
            if (!result.IsSuccess)
            {
                return result;
            }
        }
        finally
        {
            if (subTransaction is not null)
            {
                // This also runs on the early failure return, so a failed or non-committable sheet
                // never stays in the model, and the sub-transaction is disposed on every path.
                if (result is null || !result.IsSuccess)
                {
                    subTransaction.RollBack();
                }
                else
                {
                    subTransaction.Commit();
                }

                subTransaction.Dispose();
            }
        }

        // Execution reaches this point only on success, and the remaining steps run after the
        // sub-transaction has closed.
        var sheetEl = _document.AsElement<Autodesk.Revit.DB.ViewSheet>(result.CreatedSheetId.Value);

        this.SetSheetParameters(sheetInfo, sheetEl);
        sheetInfo.Name = sheetInfo.OriginalName = sheetEl.Name;
        UpdateSheetDetails(sheetInfo);
        UpdateTitleBlock(sheetEl);

        sheetInfo.UpdateState = UpdateStates.Updated;

        sheetInfo.WasFreshlyCreated = true;

        sheetInfo.AcceptChanges();

        return result;
    }

    public override void SetSheetParameters(SheetInfo sheet, Autodesk.Revit.DB.ViewSheet rvtSheet)
    {
        base.SetSheetParameters(sheet, rvtSheet);
        SetRevisionParameters(sheet, rvtSheet);
        UpdateTitleBlock(sheet, rvtSheet);
    }

    public void SetViewTemplateUtils(AlneNex.One.SheetGen.Core.Helpers.ViewTemplateUtils viewTemplateUtils)
    {
        _viewTemplateUtils = viewTemplateUtils;
    }
}
