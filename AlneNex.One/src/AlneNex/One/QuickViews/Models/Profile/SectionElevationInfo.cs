/*
 * Groups parameter values, naming settings and view settings for section or elevation views, held
 * by a template profile.
 */
using AlneNex.RoomPro.Models;
using System.Collections.Generic;

namespace AlneNex.One.QuickViews.Models.Profile;

public class SectionElevationInfo
{
    public List<ParameterSettingInfo> ParameterSettingInfos { get; set; }
    public SectionNamingConfigurationSettings SectionNamingConfigurationSettings { get; set; }
    public SectionViewSettings SectionViewSettings { get; set; }
}
