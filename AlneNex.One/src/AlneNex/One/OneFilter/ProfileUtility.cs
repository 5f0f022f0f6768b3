/*
 * The Rules & Sets profiles (written from the tab's calls): a profile's data is its TemPlateInfo
 * (scope, categories, filter sets) written as XML; the profile bar keeps that text under the
 * profile's name, and reading it back gives the template, or null when the text holds none.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using AlneNex.One.Commons.Profiles;

namespace AlneNex.One.OneFilter
{
    internal static class ProfileUtility
    {
        internal static TemPlateInfo GetProfileInformation(string profileData)
        {
            if (string.IsNullOrEmpty(profileData)) return null;
            try
            {
                using var reader = new StringReader(profileData);
                return (TemPlateInfo)new XmlSerializer(typeof(TemPlateInfo)).Deserialize(reader);
            }
            catch (Exception e) when (e is InvalidOperationException or XmlException)
            {
                return null;
            }
        }

        internal static string GetProfileData(TemPlateInfo templateInfo)
        {
            using var writer = new StringWriter();
            new XmlSerializer(typeof(TemPlateInfo)).Serialize(writer, templateInfo);
            return writer.ToString();
        }

        internal static void AddTemporaryTemPlateInfoToProfile(ProfileUserControl profileBar, TemPlateInfo templateInfo) =>
            profileBar.LoadProfileSettings(GetProfileData(templateInfo));
    }
}
