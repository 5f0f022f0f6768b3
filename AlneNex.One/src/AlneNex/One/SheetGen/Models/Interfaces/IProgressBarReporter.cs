/*
 * Reports progress as a percent, the current item's name and its SheetGen update state.
 */
namespace AlneNex.One.SheetGen.Models.Interfaces;
public interface IProgressBarReporter
{
    void ReportProgress(int percent, string currentName, UpdateStates status);
}
