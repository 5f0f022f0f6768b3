/*
 * Serves placeholder sheets from a cache that is built once from the sheet source, and trims
 * cached sheets the document no longer has. Sheets still marked ToAdd are kept, because they exist
 * only in the cache.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;

namespace Support
{
    internal class PlaceholderSheetRepository : CachedRepository<PlaceholderSheet>, IPlaceholderRepository, IDataRepository<PlaceholderSheet>
    {
        private readonly IPlaceholderSheetSource dataCollector;

        public PlaceholderSheetRepository(IPlaceholderSheetSource dataCollector)
        {
            this.dataCollector = dataCollector;
        }

        public override IList<PlaceholderSheet> GetAll()
        {
            // The list is built on first use only. Later calls return the same list, including any
            // Add or Remove changes, until ClearCache resets it.
            if (this.cache == null)
            {
                List<PlaceholderSheet> list = new List<PlaceholderSheet>();
                list.AddRange(this.dataCollector.CollectPlaceholderSheets());
                this.cache = list;
            }
            return this.cache;
        }

        public override PlaceholderSheet GetById(string id)
        {
            return this.cache.FirstOrDefault(sheet => sheet.SheetId.ToString() == id);
        }

        public void AlignCacheToDocument()
        {
            if (this.cache == null)
            {
                return;
            }
            // Fresh sheets from the source are keyed by their sheet id. ToDictionary throws if
            // two source sheets share a key.
            Dictionary<long, PlaceholderSheet> dictionary = this.dataCollector.CollectPlaceholderSheets().ToDictionary((PlaceholderSheet o) => o.SheetId);
            // A cached sheet counts as stale when its state is not ToAdd and its key is absent
            // from the fresh set. ToList takes a snapshot, so Remove can change the cache during the
            // loop without breaking enumeration.
            foreach (PlaceholderSheet item in this.cache.Where((PlaceholderSheet o) => o.UpdateState != UpdateStates.ToAdd).Where((PlaceholderSheet e) => !dictionary.ContainsKey(e.SheetId)).ToList())
            {
                this.Remove(item);
            }
        }
    }
}
