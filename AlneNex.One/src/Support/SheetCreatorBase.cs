/*
 * Holds the document shared by sheet creators. Gives them TryCreate, which returns Create's
 * success flag, and a default parameter copy.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.SheetGen;

namespace Support;

internal abstract class SheetCreatorBase<T> : ISheetFactory<T> where T : ISheetModel
{
    protected readonly Autodesk.Revit.DB.Document _document;

    public abstract SheetCreationResult<T> Create(T sheet);

    protected SheetCreatorBase(Autodesk.Revit.DB.Document document)
    {
        _document = document;
    }

    public bool TryCreate(T sheet, out SheetCreationResult<T> result)
    {
        result = this.Create(sheet);

        return result.IsSuccess;
    }

    public virtual void SetSheetParameters(T sheet, Autodesk.Revit.DB.ViewSheet rvtSheet)
    {
        // Only sheet parameters that are not project information and not the title block are
        // applied, and the two fixed ids are passed to the setter unchanged.
        IEnumerable<ParameterModel> parametersToApply = sheet.Parameters
            .Where(p => p is not ProjectInformationParameterModel && !p.IsSharedParameter());

        HashSet<long> entityParamIds = new HashSet<long>
        {
            -1007401L,
            -1007421L
        };

        ElementFilters.SetSheetParameters(rvtSheet, parametersToApply, entityParamIds);
    }
}
