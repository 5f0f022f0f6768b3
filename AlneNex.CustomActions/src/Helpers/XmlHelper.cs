/*
 * Generic XML round-trip helpers: SerializeToXml writes an object of type T to a file, overwriting
 * any existing file, and DeserializeFromXml reads one back. Exceptions from file access or
 * XmlSerializer propagate to the caller.
 */
using System.Xml.Serialization;
using System.IO;

namespace AlneNex.CustomActions.Helpers
{
    public static class XmlHelper
    {
        // Serialize an object to XML
        public static void SerializeToXml<T>(T obj, string filePath)
        {
            // XmlSerializer needs T to be a public type with a parameterless constructor.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (TextWriter writer = new StreamWriter(filePath))
            {
                xmlSerializer.Serialize(writer, obj);
            }
        }

        // Deserialize XML to an object
        public static T DeserializeFromXml<T>(string filePath)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (TextReader reader = new StreamReader(filePath))
            {
                return (T)xmlSerializer.Deserialize(reader);
            }
        }
    }
}
