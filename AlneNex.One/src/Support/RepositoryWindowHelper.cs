/*
 * Loads and stores RepositorySettings as an XML file beside the add-in's assembly, using
 * XmlSerializer on both paths. Neither method throws: failures are logged, and reading falls back
 * to default settings.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using AlneNex.One.FamilyReviser.Models;

namespace Support;

class RepositoryWindowHelper
{
    public RepositoryWindowHelper()
    {
    }

    public RepositorySettings GetSetting()
    {
        // These defaults are returned when the file is missing or fails to deserialize.
        var val = new RepositorySettings();
        try
        {
            string text = GetSettingFilePath();
            if (File.Exists(text))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(RepositorySettings));
                using (StreamReader streamReader = new StreamReader(text))
                {
                    val = (RepositorySettings) serializer.Deserialize(streamReader);
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex);
        }

        return val;
    }

    public string GetSettingFilePath()
    {
        // The path follows the executing assembly, so the file sits in whatever folder the add-in
        // is loaded from.
        return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "RepositorySettings.xml");
    }

    public void SaveSetting(RepositorySettings repoInfo)
    {
        try
        {
            string text = GetSettingFilePath();
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RepositorySettings));
            XmlSerializerNamespaces val2 = new XmlSerializerNamespaces();
            // An empty prefix and namespace keep the serializer from writing the default xsi and
            // xsd namespace declarations on the root element.
            val2.Add("", "");
            // A StreamWriter opened on a path replaces any existing file.
            using (TextWriter textWriter = new StreamWriter(text))
            {
                xmlSerializer.Serialize(textWriter, repoInfo, val2);
                textWriter.Close();
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex);
        }
    }
}
