/*
 * Describes a workbook named range. Built-in names carry the "_xlnm." prefix: DisplayName holds
 * the name without it, and Name puts it back. Equality and hashing use DisplayName only, so two
 * entries with the same display name match in sets and dictionaries whatever their IsBuiltIn flag.
 * A sheet's list of ranges starts with its empty entry (no name, no address): the sheet's used
 * range. ConfigData holds a named range's address, RangeName the name a link stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using Newtonsoft.Json;

namespace AlneNex.One.TGDatabaseLayer
{
    public class NamedRangeInfo
    {
        private string _displayName;
        private bool _isBuiltIn;
        private string _extension;

        public NamedRangeInfo()
        {
            _extension = "_xlnm.";
        }

        public bool IsBuiltIn
        {
            get => _isBuiltIn;
            set => _isBuiltIn = value;
        }

        public string DisplayName
        {
            get => _displayName;
            // IsBuiltIn must be set first, because the prefix is stripped only at assignment. With
            // IsBuiltIn true, "_xlnm.Print_Area" is stored as "Print_Area", and Name returns
            // "_xlnm.Print_Area".
            set
            {
                if (IsBuiltIn)
                {
                    _displayName = value.Replace(Extension, "");
                }
                else
                {
                    _displayName = value;
                }
            }
        }

        [JsonIgnore]
        public string Name
        {
            get
            {
                if (IsBuiltIn)
                    return Extension + DisplayName;
                else
                    return DisplayName;
            }
            set => DisplayName = value;
        }

        /// <summary>
        /// The name a link keeps: empty for the sheet's used range.
        /// </summary>
        [JsonIgnore]
        public string RangeName => Name ?? string.Empty;

        /// <summary>
        /// The cells the name refers to, as the workbook gives them (Sheet1!$A$1:$C$4).
        /// </summary>
        public string ConfigData { get; set; }

        public RangeTypes RangeType { get; set; }

        /// <summary>
        /// The empty entry of a sheet's ranges (its used range), or a new one when the list has none.
        /// </summary>
        public static NamedRangeInfo Empty(List<NamedRangeInfo> ranges)
        {
            return ranges?.FirstOrDefault(r => r.RangeType == RangeTypes.UsedRange) ?? new NamedRangeInfo { DisplayName = string.Empty };
        }

        [JsonIgnore]
        public string Extension
        {
            get => _extension;
            private set => _extension = value;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            var info = (NamedRangeInfo)obj;
            return this.DisplayName == info.DisplayName;
        }

        /// <summary>
        /// A null DisplayName hashes to 0. Any exception is logged, and 0 is returned.
        /// </summary>
        public override int GetHashCode()
        {
            try
            {
                if (DisplayName != null)
                    return DisplayName.GetHashCode();
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>()?.LogError(ex);
            }
            return 0;
        }
    }
}
