/*
 * Parameter service for placeholder sheets, with an extra step that assigns default values.
 */
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen.Services;
public interface IPlaceholderSheetParameterService : ISheetParameterService<PlaceholderSheet>
{
    void AssignDefaultParameterValues(PlaceholderSheet sheet);
}
