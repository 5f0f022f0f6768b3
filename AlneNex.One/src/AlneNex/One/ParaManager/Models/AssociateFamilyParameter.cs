/*
 * Wraps the editable parameters of a family document as list items that keep the Revit
 * FamilyParameter alongside its id, name, instance-or-type kind, shared flag, group label and data
 * type id. FromFamilyParameters builds the whole list from raw parameters and skips those that
 * cannot be edited. The constructors wrap or copy a single parameter. Two items count as equal
 * when their names match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
    {
    public partial class AssociateFamilyParameter : CmbBase, IEquatable<AssociateFamilyParameter>
        {


        public AssociateFamilyParameter()
            {
            }

        public AssociateFamilyParameter(FamilyParameter familyParameter)
            {
            FamilyParameter = familyParameter;
            ID = familyParameter.Id.Value;
            Name = familyParameter.Definition.Name;
            // IsInstance true maps to MappingEnum.Instance, and false maps to MappingEnum.Type.
            ParameterType = familyParameter.IsInstance ? MappingEnum.Instance : MappingEnum.Type;
            IsShared = familyParameter.IsShared;
            // Unlike FromFamilyParameters, this constructor always stores the readable group
            // label, even for built-in parameters.
            Group = LabelUtils.GetLabelForGroup(familyParameter.Definition.GetGroupTypeId());
            ForgeTypeId = familyParameter.Definition.GetDataType().TypeId;
            ValueType = LabelUtils.GetLabelForSpec(familyParameter.Definition.GetDataType());
            }

        /// <summary>
        /// The copy shares the same FamilyParameter reference and value type, and IsHidden keeps
        /// its default.
        /// </summary>
        public AssociateFamilyParameter(AssociateFamilyParameter associateParam)
            {

            Name = associateParam.Name;
            ParameterType = associateParam.ParameterType;
            FamilyParameter = associateParam.FamilyParameter;
            IsShared = associateParam.IsShared;
            Group = associateParam.Group;
            ID = associateParam.ID;
            ForgeTypeId = associateParam.ForgeTypeId;
            ValueType = associateParam.ValueType;


            }

        /// <summary>
        /// Store Parameter object with its borrowed to date from the associate modifyied family
        /// </summary>
        public FamilyParameter FamilyParameter { get; set; }

        public bool IsHidden { get; set; }

        public MappingEnum ParameterType { get; set; }

        public bool IsShared { get; set; }

        public string ValueType { get; set; }

        public string ForgeTypeId { get; set; }

        #region Init List
        internal static List<AssociateFamilyParameter> FromFamilyParameters(List<FamilyParameter> G)
            {
            List<AssociateFamilyParameter> list = new List<AssociateFamilyParameter>();


            foreach(FamilyParameter familyParameter in G )
                {

                // Read-only and reporting parameters are dropped, as are definitions that
                // CommonUtils marks as reference planes, so only editable parameters reach the
                // list.
                if (familyParameter.IsReadOnly || familyParameter.IsReporting)
                    {
                    continue;
                    }

                if (CommonUtils.IsReferencePlane(familyParameter.Definition))
                    {
                    continue;
                    }





                // Built-in parameters keep the Data group's type id string as their group. All
                // others get the readable group label.
                string groupName = GroupTypeId.Data.TypeId;
                if (!CommonUtils.IsBuiltInParameter(familyParameter.Definition))
                    {
                    groupName = LabelUtils.GetLabelForGroup(familyParameter.Definition.GetGroupTypeId());
                    }

                list.Add(new AssociateFamilyParameter()
                    {
                    ID = familyParameter.Id.Value,
                    Name = familyParameter.Definition.Name,
                    FamilyParameter = familyParameter,
                    IsShared = familyParameter.IsShared,
                    Group = groupName,
                    ForgeTypeId=familyParameter.Definition.GetDataType().TypeId,
                    ValueType = LabelUtils.GetLabelForSpec(familyParameter.Definition.GetDataType()),
                    ParameterType = familyParameter.IsInstance ? MappingEnum.Instance : MappingEnum.Type
                    });


                }
            return list;
            }
        #endregion

        public bool Equals(AssociateFamilyParameter parameter)
            {
            // Names are compared with string ==, which is ordinal and case-sensitive: "Width" and
            // "width" differ, while two parameters with the same name but different ids are equal.
            if (Name ==	parameter.Name)
                {
                return true;
                }

            return false;
            }

            
        }
    }
