/*
 * One parameter data type (a Revit spec) as the grids offer it: its spec id, its label and the
 * discipline it is listed under. The whole list is read from Revit's specs once, with the family
 * type entry (a parameter whose value is a family type of a category) added last. Written from its
 * callers; the other names they read the same values under sit with the members they repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Core.Models.Enums;

namespace AlneNex.One.ParaManager.Core.Models
{
    public class ParameterTypeInfo : CmbBase, IEquatable<ParameterTypeInfo>
    {
        /// <summary>The spec id that family type parameters of a category carry before a category is chosen.</summary>
        public const string FamilyTypeId = "autodesk.spec:familyType";

        private static List<ParameterTypeInfo> _parameterTypeInfos;

        public ParameterTypeInfo()
        {
        }

        public ParameterTypeInfo(ForgeTypeId spec)
        {
            Key = spec;
            TypeId = spec.TypeId;
            Name = LabelUtils.GetLabelForSpec(spec);
            Value = spec.TypeId;
            Disciplines = DisciplineOf(spec).ToString();
        }

        public ForgeTypeId Key { get; set; }

        public ForgeTypeId Id => Key;

        public string TypeId { get; set; }

        /// <summary>The discipline value (a Disciplines name) the type is listed under.</summary>
        public string Disciplines { get; set; }

        public string Discipline => Disciplines;

        public string DisciplineName => Disciplines;

        public string CategoryName => Disciplines;

        public string GroupId => TypeId;

        public string TypeString => Name;

        /// <summary>True for the family type entry, whose parameters need a category.</summary>
        public bool IsParamType { get; set; }

        public bool IsCategory => IsParamType;

        public bool IsFamilyType => IsParamType;

        public bool IsFamilySpecific => IsParamType;

        public bool IsFamily => IsParamType;

        /// <summary>The family type entry, which names no category until one is chosen.</summary>
        public bool HasNoSpecificCategories => IsParamType;

        public ForgeTypeId ParameterType => Key;

        /// <summary>The category's type id once a family type parameter has been given its category.</summary>
        public string CategoryTypeId { get; set; }

        /// <summary>Every data type, in the order Revit lists its specs.</summary>
        public static List<ParameterTypeInfo> ParameterTypeInfos => _parameterTypeInfos ??= Build();

        public static List<ParameterTypeInfo> AllTypes => ParameterTypeInfos;

        public static List<ParameterTypeInfo> AllValuesArray => ParameterTypeInfos;

        /// <summary>The entry of the plain text type, which needs no category.</summary>
        public static ParameterTypeInfo APPLICABLE => ParameterTypeInfos.FirstOrDefault(a => a.Key == SpecTypeId.String.Text);

        public static List<ParameterTypeInfo> GetParameterTypes() => ParameterTypeInfos;

        /// <summary>The entry for a Revit data type: a category type id gives the family type entry.</summary>
        public static ParameterTypeInfo FromDataType(ForgeTypeId dataType)
        {
            if (dataType == null)
            {
                return null;
            }
            if (Category.IsBuiltInCategory(dataType))
            {
                return ParameterTypeInfos.FirstOrDefault(a => a.IsParamType);
            }
            return ParameterTypeInfos.FirstOrDefault(a => a.Key == dataType);
        }

        private static List<ParameterTypeInfo> Build()
        {
            var list = SpecUtils.GetAllSpecs().Select(a => new ParameterTypeInfo(a)).ToList();
            list.Add(new ParameterTypeInfo
            {
                Key = new ForgeTypeId(FamilyTypeId),
                TypeId = FamilyTypeId,
                Name = "Family Type",
                Value = FamilyTypeId,
                Disciplines = Enums.Disciplines.Common.ToString(),
                IsParamType = true
            });
            return list;
        }

        private static Disciplines DisciplineOf(ForgeTypeId spec)
        {
            var discipline = UnitUtils.GetDiscipline(spec)?.TypeId ?? string.Empty;
            foreach (Disciplines value in Enum.GetValues(typeof(Disciplines)))
            {
                if (discipline.IndexOf(":" + value.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return value;
                }
            }
            return Enums.Disciplines.Common;
        }

        public bool Equals(ParameterTypeInfo other) => other is not null && TypeId == other.TypeId;

        public override bool Equals(object obj) => Equals(obj as ParameterTypeInfo);

        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
    }
}
