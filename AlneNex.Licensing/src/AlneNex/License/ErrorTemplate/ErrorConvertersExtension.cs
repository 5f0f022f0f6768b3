/*
 * Picks from WPF validation errors the first ErrorObject with the smallest ErrorType value,
 * skipping other error contents, and returns null when there is none.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace AlneNex.License.ErrorTemplate;

public static class ErrorConvertersExtension
{
    public static ErrorObject GetFirstWorstError(
        this ReadOnlyObservableCollection<ValidationError> errors)
    {
        return errors.Select(x => x.ErrorContent as ErrorObject)
            .Where(x => x != null)
            .OrderBy(x => x!.ErrorType)
            .FirstOrDefault()!;
    }
}
