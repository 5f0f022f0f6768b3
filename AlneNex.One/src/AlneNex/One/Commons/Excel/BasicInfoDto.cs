/*
 * Carries version and language details. Create copies them from Cloner's static members at the
 * moment of the call. The public constructor leaves the strings null and RevitVersion zero.
 */
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.AdvancedModels;

namespace AlneNex.One.Commons.Excel
{
    public class BasicInfoDto
    {
        public string SubVersionNumber { get; set; }
        public string VersionBuild { get; set; }
        public int RevitVersion { get; set; }
        public string PluginVersion { get; set; }
        public string LanguageCode { get; set; }
        internal static BasicInfoDto Create()
        {
            BasicInfoDto basicInfo = new BasicInfoDto();
            // VersionBuild is filled from Cloner.SubVersionBuild.
            basicInfo.VersionBuild = Cloner.SubVersionBuild;
            basicInfo.SubVersionNumber = Cloner.SubVersionNumber;
            basicInfo.RevitVersion = Cloner.RevitVersion;
            basicInfo.PluginVersion = Cloner.PluginVersion;
            basicInfo.LanguageCode = Cloner.LanguageCode;
            return basicInfo;
        }
        public BasicInfoDto()
        {
        }
    }

}
