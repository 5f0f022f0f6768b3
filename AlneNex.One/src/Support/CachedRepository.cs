/*
 * Keeps an in-memory list that derived classes fill lazily in GetAll. Add and Remove change only
 * that list, and ClearCache drops it so that the next GetAll builds it again.
 */
using System.Collections.Generic;
using AlneNex.One.SheetGen.Services;

namespace Support
{
    internal abstract class CachedRepository<T> : IDataRepository<T>
    {
        protected IList<T> cache;

        public abstract IList<T> GetAll();
        public abstract T GetById(string id);

        protected CachedRepository()
        {
        }

        public void Add(T item)
        {
            if (this.cache == null) this.cache = this.GetAll();
            this.cache.Add(item);
        }

        public void Remove(T item)
        {
            if (this.cache == null) this.cache = this.GetAll();
            this.cache.Remove(item);
        }

        public void ClearCache()
        {
            this.cache = null;
        }
    }
}
