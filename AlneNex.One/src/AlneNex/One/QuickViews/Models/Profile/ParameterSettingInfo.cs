/*
 * Serializable record of one parameter's id and name with its value as text.
 */
using System;

namespace AlneNex.One.QuickViews.Models.Profile;

[Serializable]
public class ParameterSettingInfo
{
    public long ParameterId { get; set; }
    public string ParameterValue { get; set; }
    public string ParameterName { get; set; }
}
