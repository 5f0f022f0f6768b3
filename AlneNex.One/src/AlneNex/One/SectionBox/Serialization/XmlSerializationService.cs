/*
 * Implements ISerializationService by forwarding generic save and load calls to XMLUtility; the
 * bool SerializeToFile returns is whatever XMLUtility reports.
 */
using AlneNex.One.Commons;
using AlneNex.One.SectionBox.Interfaces;
using Support;

namespace AlneNex.One.SectionBox.Serialization;

public class XmlSerializationService : ISerializationService
{
    #region ISerializationService

    public bool SerializeToFile<T>(T obj, string filePath)
    {
        return XMLUtility.SerialiseInfo(obj, filePath);
    }

    public T DeserializeFromFile<T>(string filePath)
    {
        return XMLUtility.DeserialiseInfo<T>(filePath);
    }
    #endregion ISerializationService
}
