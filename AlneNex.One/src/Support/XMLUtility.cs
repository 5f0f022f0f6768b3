/*
 * Writes an object to an XML file and reads it back with the XML serializer, so the types' XML
 * attributes (such as Rule's XmlInclude of its custom values) decide the shape. Writing reports
 * whether it succeeded; reading a missing or unreadable file gives the type's default.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Support;

internal static class XMLUtility
{
    internal static bool SerialiseInfo<T>(T info, string fileName)
    {
        try
        {
            using var stream = File.Create(fileName);
            new XmlSerializer(typeof(T)).Serialize(stream, info);
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            return false;
        }
    }

    internal static T DeserialiseInfo<T>(string fileName)
    {
        if (!File.Exists(fileName)) return default;
        try
        {
            using var stream = File.OpenRead(fileName);
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            return default;
        }
    }
}
