/*
 * Two file serialization contracts for single objects and lists: one whose generic methods return
 * nothing, and one fixed to a type whose methods return a bool.
 */
using System.Collections.Generic;

namespace AlneNex.One.Commons.Serializers
{
    public interface ISerializer
    {
        void SerializeToFile<T>(string filePath, T obj);

        void SerializeToFile<T>(string filePath, List<T> objectList);

        void DeserializeFromFile<T>(string filePath, out List<T> objectList);

        void DeserializeFromFile<T>(string filePath, out T obj);
    }

    /// <summary>
    /// T is bound at the interface, so an instance handles only that one type, and each call
    /// reports its outcome through the returned bool.
    /// </summary>
    public interface ISerializer<T>
    {
        bool SerializeToFile(string filePath, T obj);

        bool SerializeToFile(string filePath, List<T> objectList);

        bool DeserializeFromFile(string filePath, out List<T> objectList);

        bool DeserializeFromFile(string filePath, out T obj);
    }
}
