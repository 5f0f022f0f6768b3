/*
 * Generic file serialization: saving returns a success bool, and loading returns the object.
 */
namespace AlneNex.One.SectionBox.Interfaces;
public interface ISerializationService
{
    bool SerializeToFile<T>(T obj, string filePath);
    T DeserializeFromFile<T>(string filePath);
}
