/*
 * Where a new sheet comes from: the document sheet it copies, the placeholder it replaces, and what
 * it carries over from the source (placed views, legends, schedules).
 */
namespace AlneNex.One.SheetGen.Core.Models;

public class SheetTemplate
{
    public string Name { get; set; }

    public string Path { get; set; }

    /// <summary>
    /// The document sheet copied; zero or less for an empty sheet.
    /// </summary>
    public long TemplateSheetId { get; set; } = -1;

    /// <summary>
    /// The placeholder the new sheet takes over; zero or less when none.
    /// </summary>
    public long PlaceholderId { get; set; } = -1;

    /// <summary>
    /// The title block type of the new sheet; zero or less for the source's.
    /// </summary>
    public long TitleBlockTypeId { get; set; } = -1;

    public bool PopulateViews { get; set; }

    public bool KeepLegends { get; set; }

    public bool KeepSchedules { get; set; }
}
