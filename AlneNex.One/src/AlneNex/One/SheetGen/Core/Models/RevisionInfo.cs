/*
 * The revisions of one sheet: those shown with their selection, and the ones still to be added.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen.Core.Models;

public class RevisionInfo
{
    public List<RevisionParameter> SelectedRevisions { get; set; } = new();

    public List<ElementId> Add { get; set; } = new();
}
