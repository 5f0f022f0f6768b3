/*
 * The ParaManager settings the models read: the data types the shared parameter editor offers and
 * whether the older editing rules apply. Written from its callers.
 */
using System.Collections.Generic;
using AlneNex.One.ParaManager.Core.Models;

namespace AlneNex.One.ParaManager.Properties
{
    public sealed class Settings
    {
        public static Settings Default { get; } = new Settings();

        public List<ParameterTypeInfo> ParameterTypes => ParameterTypeInfo.ParameterTypeInfos;

        /// <summary>With the older rules, built-in and element-id parameters are never editable.</summary>
        public bool IsLegacyMode { get; set; }

        /// <summary>Deleting parameters that elements use goes ahead without the in-use warning.</summary>
        public bool OverrideInUseWarnings { get; set; }
    }
}
