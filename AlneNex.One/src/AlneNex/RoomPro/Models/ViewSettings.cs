/*
 * The settings a user keeps for the room views: how callouts and sections or elevations are made
 * (type, phase, scale, detail level, template, offsets), how they are named, and which parameter
 * values the new views get. A new instance starts from the add-in's saved defaults
 * (Properties.Settings); the saved indexes pick from RoomProConstants' scales and detail levels.
 * Settings.Default keeps the naming and parameter defaults as JSON text (empty: none).
 */
using System;
using System.Collections.Generic;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.One.QuickViews.Models.Profile;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Helpers;
using AlneNex.RoomPro.Interfaces;
using Newtonsoft.Json;
using AppSettings = AlneNex.One.Properties.Settings;

namespace AlneNex.RoomPro.Models
{
    /// <summary>
    /// Callout view settings; the flat profile record CallOutViewInfo holds its values.
    /// </summary>
    [Schema("6001AD05-1F17-4429-A710-D85E4CBE91E7", "CalloutViewSettings")]
    [Serializable]
    public class CalloutViewSettings : CallOutViewInfo, IRevitEntity, IModelSettings
    {
        public CalloutViewSettings()
        {
            Scale = RoomProConstants.ScaleAt(AppSettings.Default.CalloutScaleIndex);
            ViewDetailLevel = RoomProConstants.DetailLevelAt(AppSettings.Default.CalloutViewDetailLevelIndex);
            OffsetFromBoundary = AppSettings.Default.CalloutOffsetFromBoundary;
            CallOutShape = AppSettings.Default.SelectedCalloutShape;
            ViewTemplateId = -1;
        }
    }

    [Schema("77E67392-E066-448F-868F-E5DBDD1B2244", "SectionViewSettings")]
    [Serializable]
    public class SectionViewSettings : IRevitEntity, IModelSettings
    {
        public SectionOrElevation SectionOrElevation { get; set; } = (SectionOrElevation)AppSettings.Default.SectionOrElevation;
        public string SectionType { get; set; }
        public string ElevationType { get; set; }
        public string Phase { get; set; }
        public int Scale { get; set; } = RoomProConstants.ScaleAt(AppSettings.Default.SectionScaleIndex);
        public int ViewDetailLevel { get; set; } = RoomProConstants.DetailLevelAt(AppSettings.Default.SectionViewDetailLevelIndex);
        public long ViewTemplateId { get; set; } = -1;
        public bool UseOneMarker { get; set; } = AppSettings.Default.UseOneMarker;
        public SectionHeightReference SectionHeightReference { get; set; } =
            Enum.TryParse<SectionHeightReference>(AppSettings.Default.SectionHeightReference, out var reference) ? reference : SectionHeightReference.Absolute;
        public double AbsoluteSectionHeight { get; set; } = AppSettings.Default.AbsoluteSectionHeight;
        public double RelativeSectionHeight { get; set; } = AppSettings.Default.RelativeSectionHeight;
        public double OffsetBottom { get; set; } = AppSettings.Default.OffsetBottom;
        public double OffsetLeft { get; set; } = AppSettings.Default.OffsetLeft;
        public double OffsetRight { get; set; } = AppSettings.Default.OffsetRight;
        public double DistanceBeforeBoundary { get; set; } = AppSettings.Default.DistanceBeforeBoundary;
        public double FarClipOffset { get; set; } = AppSettings.Default.FarClipOffset;
        /// <summary>Boundary pieces shorter than this are left out of the views.</summary>
        public double BoundLineTolerance { get; set; } = AppSettings.Default.BoundLineTolerance;
    }

    /// <summary>
    /// A view name: its parts joined by the separator.
    /// </summary>
    [Schema("4D801761-82A8-4511-94EE-0F96A002E90E", "NamingConfigurationSettings")]
    [Serializable]
    public class NamingConfigurationSettings : IRevitEntity, IModelSettings
    {
        public List<NamingParameter> NamingParameters { get; set; } = new();

        public string Separator { get; set; } = " - ";

        public static T FromJson<T>(string json) where T : NamingConfigurationSettings, new() =>
            string.IsNullOrWhiteSpace(json) ? new T() : JsonConvert.DeserializeObject<T>(json) ?? new T();
    }

    /// <summary>
    /// The name of a room's section or elevation: its parts, then either the compass value of the
    /// direction it looks in (DoCardinal) or a count running from StartValue around the room, from
    /// the Direction side, in ClockOrder.
    /// </summary>
    [Schema("EAC607BA-3FD6-4777-9F1F-EEC648A272B2", "SectionNamingConfigurationSettings")]
    [Serializable]
    public class SectionNamingConfigurationSettings : NamingConfigurationSettings
    {
        public bool DoCardinal { get; set; }
        public CardinalDirectionNamingSettings CardinalDirectionNamingSettings { get; set; } = CardinalDirectionNamingSettings.CreateDefault();
        public ClockOrder ClockOrder { get; set; } = (ClockOrder)AppSettings.Default.ClockOrder;
        public CountStyle CountStyle { get; set; } = (CountStyle)AppSettings.Default.CountStyle;
        public SortingDirections Direction { get; set; } = (SortingDirections)AppSettings.Default.Direction;
        public string StartValue { get; set; } = AppSettings.Default.StartValue;
    }

    [Schema("1F170B52-798E-41F3-A87F-C0699B9BA8E4", "ParametersSettings")]
    [Serializable]
    public class ParametersSettings : IRevitEntity, IModelSettings
    {
        public List<ParameterSettingInfo> ParameterSettingInfos { get; set; } = new();

        public static ParametersSettings FromJson(string json) => new ParametersSettings
        {
            ParameterSettingInfos = string.IsNullOrWhiteSpace(json) ? new() : JsonConvert.DeserializeObject<List<ParameterSettingInfo>>(json) ?? new()
        };
    }

    /// <summary>
    /// Represents a Data object to be stored: the settings of sections and elevations.
    /// </summary>
    [Schema("0E1BBABE-C65E-4005-8025-73D410504786", "SectionAndElevationUserSettings")]
    public class SectionAndElevationUserSettings : IRevitEntity
    {
        [Field]
        public SectionViewSettings SectionViewSettings { get; set; } = new();

        [Field]
        public SectionNamingConfigurationSettings SectionNamingConfigurationSettings { get; set; } =
            NamingConfigurationSettings.FromJson<SectionNamingConfigurationSettings>(AppSettings.Default.SectionNamingConfigurationJson);

        [Field]
        public ParametersSettings ParametersSettings { get; set; } = ParametersSettings.FromJson(AppSettings.Default.SectionParameters);
    }
}
