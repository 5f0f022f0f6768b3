/*
 * A drawing sheet of the document, or one waiting to be created, as the sheet manager shows it.
 */
using AlneNex.One.SheetGen.Core.Models;

namespace AlneNex.One.SheetGen;

public class SheetInfo : SheetModelBase
{
    /// <summary>
    /// The sheet a new row is built from, with its placeholder when it comes from one.
    /// </summary>
    public SheetTemplate Template { get; set; }

    /// <summary>
    /// The revisions shown on the sheet and the ones to add or remove.
    /// </summary>
    public RevisionInfo RevisionInfo { get; set; } = new();

    /// <summary>
    /// Views placed on the sheet, read when the row is loaded.
    /// </summary>
    public System.Collections.Generic.List<ViewInfo> Views { get; set; } = new();
}
