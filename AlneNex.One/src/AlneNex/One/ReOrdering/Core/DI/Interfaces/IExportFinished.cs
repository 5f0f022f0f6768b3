/*
 * Window-service contract for an export-finished notice with a message and a file path.
 */
namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;

public interface IExportFinished : IUIService<object>
{
    string Message { get; set; }
    string FilePath { get; set; }

}
