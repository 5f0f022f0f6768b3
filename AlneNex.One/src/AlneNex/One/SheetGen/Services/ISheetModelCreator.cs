/*
 * Creates or duplicates sheet models from CreateSheetOptions, with a settable set of existing
 * sheet numbers to check against.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface ISheetModelCreator<TSheet> where TSheet : ISheetModel
{
    HashSet<string> ExistingSheetNumbers { get; set; }
    IList<TSheet> Create(CreateSheetOptions<TSheet> createRequest);
    IList<TSheet> Duplicate(CreateSheetOptions<TSheet> createRequest);
}
