/*
 * The small text and enum helpers the ParaManager models call as extension methods, under the
 * namespace they import. Written from their callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;

namespace AlneNex.One.ParaManager.Commons.Extensions
{
    public static class StringExtensions
    {
        public static string Join(this IEnumerable<string> values, string separator) => string.Join(separator, values);

        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        /// <summary>The text of an enum value: its Description attribute when it has one, else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// The group (its type id) that a new parameter of this data type goes under: the group of
        /// the type's discipline, Data for the common ones.
        /// </summary>
        public static string GetGroup(this string dataTypeId)
        {
            var type = ParameterTypeInfo.ParameterTypeInfos.Find(a => a.TypeId == dataTypeId);
            return (type?.Disciplines switch
            {
                nameof(Disciplines.Structural) => GroupTypeId.Structural,
                nameof(Disciplines.HVAC) => GroupTypeId.Mechanical,
                nameof(Disciplines.Electrical) => GroupTypeId.Electrical,
                nameof(Disciplines.Piping) => GroupTypeId.Plumbing,
                nameof(Disciplines.Energy) => GroupTypeId.EnergyAnalysis,
                _ => GroupTypeId.Data
            }).TypeId;
        }
    }
}
