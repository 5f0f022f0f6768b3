/*
 * Serializer whose methods are generic per call. Each direction has an object overload and a list
 * overload, results come back through out parameters, and no success flag is returned.
 */
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.Utils;

public interface ISerializer
{
    void SerializeToFile<T>(string fileName, T obj);
    void SerializeToFile<T>(string fileName, List<T> objectList);
    void DeserializeFromFile<T>(string fileName, out List<T> objectList);
    void DeserializeFromFile<T>(string fileName, out T obj);
}
