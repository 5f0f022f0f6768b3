/*
 * Keeps sheet parameters in step with the selected parameters and with schedules. Each operation
 * has a single-sheet and a many-sheet overload; the single UpdateSheetParametersList needs a List,
 * while the bulk one accepts any IEnumerable. Schedule ids are passed as long, with a flag for
 * generating names.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface ISheetParameterService<TSheet> where TSheet : ISheetModel
{
    void EnsureAndPopulate(TSheet sheet, IEnumerable<SelectionParameter> selectParameters);
    void EnsureAndPopulate(IEnumerable<TSheet> sheets, IEnumerable<SelectionParameter> selectParameters);
    void UpdateSheetParametersList(TSheet sheet, List<SelectionParameter> selectParameters);
    void UpdateSheetParametersList(IEnumerable<TSheet> sheets, IEnumerable<SelectionParameter> selectParameters);
    void SyncParametersWithSchedules(IEnumerable<TSheet> sheets, IEnumerable<long> scheduleIds, bool generateNames);
}
