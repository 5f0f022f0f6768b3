/*
 * Read-only options for creating sheets from a template: a count plus view, legend and schedule
 * flags.
 */
namespace AlneNex.One.SheetGen.Models;
public interface ICreateSheetOptions
{
    ISheetModel Template { get; }

    int NumberToCreate { get; }

    bool PopulateViews { get; }

    bool KeepLegends { get; }

    bool KeepSchedules { get; }
}
