/*
 * Generic repository contract: add, remove, list, look up by string id, and clear a cache.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;

public interface IDataRepository<T>
{
    void Add(T item);
    void Remove(T item);
    IList<T> GetAll();
    T GetById(string id);
    void ClearCache();
}
