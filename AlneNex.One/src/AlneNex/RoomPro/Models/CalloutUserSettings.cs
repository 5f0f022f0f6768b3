/*
 * Model data for callout settings: CalloutUserSettings bundles three settings objects marked for
 * storage under its schema attribute, each created up front so a new instance holds no null
 * members. CardinalDirectionNamingSettings holds one naming string per compass direction.
 * FromSaved turns a missing or partly blank saved instance into a complete one by falling back to
 * the RoomProConstants defaults, and GetValue then reads the string for a given direction.
 */
using System;
using System.Linq;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.One.Commons.Helpers;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Helpers;

namespace AlneNex.RoomPro.Models
{
    /// <summary>
    /// Represents a Data object to be stored. The data object includes callout view settings. This object is sotred in extensible storage
    /// </summary>
    [Schema("17109CAF-864E-4703-99A3-72BF5A00233E", "StoredCalloutUserSettingsData",
        Documentation = "CalloutUserSettings Data to be stored.")]
    public class CalloutUserSettings : IRevitEntity
    {
        #region Properties

        /// <summary>
        /// Callout view settings
        /// </summary>
        [Field]
        public CalloutViewSettings CalloutViewSettings { get; set; } = new();

        /// <summary>
        /// naming convention settings
        /// </summary>
        [Field]
        public NamingConfigurationSettings NamingConfigurationSettings { get; set; } = new();

        /// <summary>
        /// parameters setting
        /// </summary>
        [Field]
        public ParametersSettings ParametersSettings { get; set; } = new();

        #endregion
    }

    /// <summary>
    /// Represents the complete set of naming values for all 8 cardinal/intercardinal directions.
    /// </summary>
    [Serializable]
    public class CardinalDirectionNamingSettings
    {
        /// <summary>
        /// Whether to include intercardinal directions (NE, SE, SW, NW) in naming operations.
        /// </summary>
        public bool IncludeIntercardinalDirections { get; set; } = true;

        /// <summary>
        /// North direction naming value
        /// </summary>
        public string NorthValue { get; set; }

        /// <summary>
        /// East direction naming value
        /// </summary>
        public string EastValue { get; set; }

        /// <summary>
        /// South direction naming value
        /// </summary>
        public string SouthValue { get; set; }

        /// <summary>
        /// West direction naming value
        /// </summary>
        public string WestValue { get; set; }

        /// <summary>
        /// NorthEast direction naming value
        /// </summary>
        public string NorthEastValue { get; set; }

        /// <summary>
        /// SouthEast direction naming value
        /// </summary>
        public string SouthEastValue { get; set; }

        /// <summary>
        /// SouthWest direction naming value
        /// </summary>
        public string SouthWestValue { get; set; }

        /// <summary>
        /// NorthWest direction naming value
        /// </summary>
        public string NorthWestValue { get; set; }

        /// <summary>
        /// Creates default settings from RoomProConstants DEFAULT_NS_* values.
        /// </summary>
        public static CardinalDirectionNamingSettings CreateDefault()
        {
            // A fresh instance on each call, so callers may change it freely;
            // IncludeIntercardinalDirections keeps its initializer value of true.
            return new CardinalDirectionNamingSettings
            {
                NorthValue = RoomProConstants.DEFAULT_NS,
                EastValue = RoomProConstants.DEFAULT_ES,
                SouthValue = RoomProConstants.DEFAULT_SS,
                WestValue = RoomProConstants.DEFAULT_WS,
                NorthEastValue = RoomProConstants.DEFAULT_NES,
                SouthEastValue = RoomProConstants.DEFAULT_SES,
                SouthWestValue = RoomProConstants.DEFAULT_SWS,
                NorthWestValue = RoomProConstants.DEFAULT_NWS,
            };
        }

        /// <summary>
        /// Returns the saved settings, or the defaults when there are none,
        /// with defaults filled in for any empty/null values.
        /// </summary>
        public static CardinalDirectionNamingSettings FromSaved(CardinalDirectionNamingSettings savedSettings)
        {
            // A saved instance is filled in place and that same object is returned, so every
            // holder of that reference sees the filled values; a null one becomes a new default
            // set.
            var settings = savedSettings ?? CreateDefault();
            settings.ApplyDefaults();
            // The result is never null.
            return settings;
        }

        /// <summary>
        /// Gets the naming value for the specified direction.
        /// Supports all 8 directions.
        /// </summary>
        public string GetValue(SortingDirections direction)
        {
            // IncludeIntercardinalDirections is not consulted, so intercardinal values are
            // returned even when it is false; any value outside the eight named members falls back
            // to North.
            return direction switch
            {
                SortingDirections.North => NorthValue,
                SortingDirections.East => EastValue,
                SortingDirections.South => SouthValue,
                SortingDirections.West => WestValue,
                SortingDirections.NorthEast => NorthEastValue,
                SortingDirections.SouthEast => SouthEastValue,
                SortingDirections.SouthWest => SouthWestValue,
                SortingDirections.NorthWest => NorthWestValue,
                _ => NorthValue
            };
        }

        /// <summary>
        /// Only the eight strings are touched; a saved IncludeIntercardinalDirections of false
        /// stays false.
        /// </summary>
        private void ApplyDefaults()
        {
            // A whole default instance is built on each call just to read its eight values.
            var defaults = CreateDefault();
            // IsNullOrEmpty treats only null or zero-length strings as missing: a saved NorthValue
            // of null becomes DEFAULT_NS, while one made only of spaces is kept because it is not
            // empty.
            NorthValue = string.IsNullOrEmpty(NorthValue) ? defaults.NorthValue : NorthValue;
            EastValue = string.IsNullOrEmpty(EastValue) ? defaults.EastValue : EastValue;
            SouthValue = string.IsNullOrEmpty(SouthValue) ? defaults.SouthValue : SouthValue;
            WestValue = string.IsNullOrEmpty(WestValue) ? defaults.WestValue : WestValue;
            NorthEastValue = string.IsNullOrEmpty(NorthEastValue) ? defaults.NorthEastValue : NorthEastValue;
            SouthEastValue = string.IsNullOrEmpty(SouthEastValue) ? defaults.SouthEastValue : SouthEastValue;
            SouthWestValue = string.IsNullOrEmpty(SouthWestValue) ? defaults.SouthWestValue : SouthWestValue;
            // Example: a saved set with NorthValue "A" and the rest null ends with North "A" and
            // every other direction at its DEFAULT_ constant.
            NorthWestValue = string.IsNullOrEmpty(NorthWestValue) ? defaults.NorthWestValue : NorthWestValue;
        }
    }
}
