/*
 * Placeholder repository that adds a step to align its cache with the document.
 */
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen.Services;
public interface IPlaceholderRepository : IDataRepository<PlaceholderSheet>
{
    void AlignCacheToDocument();
}
