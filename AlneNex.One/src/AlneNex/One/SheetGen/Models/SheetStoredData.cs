/*
 * Extensible storage entity attached to sheets, holding the GUIDs of placed views in their stored
 * order.
 */
using System.Collections.Generic;
using AlneNex.One.Commons.ExtensibleStorage;

namespace AlneNex.One.SheetGen.Models;

[Schema("FD7B9AF9-C7B3-459B-BFBA-117199F1197D", "SheetStoredData", Documentation = "Data to be stored in sheets.")]
public class SheetStoredData() : IRevitEntity
{
    [Field]
    public List<string> OrderedViewsGuid
    {
        get; set;
    } = [];
}
