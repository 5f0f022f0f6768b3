/*
 * The rest of SheetParameterValueProvider: a value read from the placeholder's own parameters.
 */
using System.Linq;
using AlneNex.One.SheetGen;

namespace Support;

internal partial class SheetParameterValueProvider
{
    private static string GetValueFromPlaceholderSheet(SelectionParameter parameter, PlaceholderSheet placeholderSheet)
    {
        var model = placeholderSheet.Parameters.FirstOrDefault(p => p.Parameter != null && p.Parameter.Equals(parameter));
        return model?.Value?.DisplayValue ?? string.Empty;
    }
}
