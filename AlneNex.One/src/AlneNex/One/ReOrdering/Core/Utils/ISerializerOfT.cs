/*
 * Type-bound serializer that mirrors ISerializer, except that every method returns a bool the
 * caller can test for success.
 */
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.Utils;

public interface ISerializer<T>
{
    bool SerializeToFile(string fileName, T obj);
    bool SerializeToFile(string fileName, List<T> objectList);
    bool DeserializeFromFile(string fileName, out List<T> objectList);
    bool DeserializeFromFile(string fileName, out T obj);
}
