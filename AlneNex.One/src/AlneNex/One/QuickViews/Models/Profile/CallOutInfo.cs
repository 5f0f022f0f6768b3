/*
 * Serializable group of a callout's view settings, naming configuration and parameter values, held
 * by a template profile.
 */
using AlneNex.RoomPro.Models;

using System;
using System.Collections.Generic;

namespace AlneNex.One.QuickViews.Models.Profile;

[Serializable]
public class CallOutInfo
{
    public CalloutViewSettings CallOutViewInfo { get; set; }
    public NamingConfigurationSettings NamingConfigurationSettings { get; set; }
    public List<ParameterSettingInfo> ParameterSettings { get; set; }
}
