/*
 * Writes and reads the sheet manager's XML files (SG_Settings.xml and the profile files) with the
 * XmlSerializer of the declared type, so a Profile is written with its kind.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace AlneNex.One.SheetGen.Services;

internal static class SerializationHelper
{
    /// <summary>
    /// The object kept at the path, or null when there is no such file or it does not read as T.
    /// </summary>
    public static T Deserialize<T>(string path) where T : class
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
        try
        {
            using var stream = File.OpenRead(path);
            return new XmlSerializer(typeof(T)).Deserialize(stream) as T;
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }

    /// <summary>
    /// False with the exception when the object could not be written to the path.
    /// </summary>
    public static bool Serialize<T>(T value, string path, out Exception exception)
    {
        exception = null;
        try
        {
            var serializer = new XmlSerializer(typeof(T));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
            using var stream = File.Create(path);
            serializer.Serialize(stream, value);
            return true;
        }
        catch (Exception ex)
        {
            exception = ex;
            return false;
        }
    }
}
