/*
 * Reads workset and parameter data from the Revit document given to the constructor and turns it
 * into plain objects for the review tool. GetWorksets copies workset states into WorksetInfo
 * items, and the two GetRevitParameterValue overloads turn a parameter into a ParameterValue
 * holding its text and storage type. IsParameterValueIsGood then checks that text against the
 * user's condition. GetCommonParameters supplies a fixed list of string built-in parameters to
 * choose from.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Support
{
    internal partial class RevitDataReader
    {
        /// <summary>
        /// Used by the members that take no document of their own; the Parameter overload of
        /// GetRevitParameterValue reads through its own doc argument instead.
        /// </summary>
        private readonly Document doc;

        public RevitDataReader(Document doc)
        {
            this.doc = doc;
        }

        public List<WorksetInfo> GetWorksets(bool firstEmptyItem)
        {
            // When the blank entry is requested it is always at index 0, ahead of the real
            // worksets.
            List<WorksetInfo> worksets = new List<WorksetInfo>();
            //add one empty object first item
            if (firstEmptyItem)
            {
                WorksetInfo wko = new WorksetInfo();
                // The blank entry's name is a single space, and its other fields keep their
                // defaults.
                wko.Name = " ";
                worksets.Add(wko);
            }
            var wkcf = new FilteredWorksetCollector(doc);
            // OfKind applies the kind filter to wkcf itself, so the loop below walks the filtered
            // collector rather than the unused UserModeWorksets variable.
            var UserModeWorksets = wkcf.OfKind(WorksetKind.UserWorkset);
            foreach (Workset wset in wkcf)
            {
                WorksetInfo wko = new WorksetInfo();
                wko.Name = wset.Name;
                wko.IsDefaultWorkset = wset.IsDefaultWorkset;
                wko.IsEditable = wset.IsEditable;
                wko.IsOpen = wset.IsOpen;
                wko.IsVisibleByDefault = wset.IsVisibleByDefault;
                wko.Id = wset.Id.IntegerValue;
                wko.OwnerUser = wset.Owner;

                worksets.Add(wko);
            }

            return worksets;
        }

        /// <summary>
        /// Looks up the element by id and reads one built-in parameter. The value is reported as
        /// text by storage type, and a parameter the element lacks gives an empty Value with the
        /// default StorageType.
        /// </summary>
        public ParameterValue GetRevitParameterValue(long elementId, BuiltInParameter builtinparam)
        {
            Document doc1 = doc;
            ParameterValue param_value = new ParameterValue();
            Parameter param = doc1.GetElement(new ElementId(elementId)).get_Parameter(builtinparam);
            if (param != null)
            {
                param_value.StorageType = param.StorageType;
                switch (param.StorageType)
                {
                    case StorageType.Integer:
                        param_value.Value = param.AsInteger().ToString();
                        break;

                    case StorageType.String:
                        // Only this overload passes string values through SanitizeValue; the
                        // Parameter overload stores AsString as it is.
                        param_value.Value = SanitizeValue(param.AsString());
                        break;

                    case StorageType.Double:
                        // AsDouble returns Revit internal units, formatted with the current
                        // culture. IsParameterValueIsGood parses with double.Parse in that same
                        // culture, so the text reads back to the same number.
                        param_value.Value = param.AsDouble().ToString();
                        break;

                    case StorageType.ElementId:
                        try
                        {
                            Element e = doc.GetElement(param.AsElementId());
                            // An ElementId parameter is shown by the name of the element it points
                            // to. An id that resolves to no element gives an empty string, as does
                            // any exception during the lookup.
                            param_value.Value = e?.Name ?? "";
                        }
                        catch (Exception)
                        {
                            param_value.Value = "";
                        }


                        break;
                }
            }
            else
            {
                param_value.Value = "";
            }

            return param_value;
        }

        /// <summary>
        /// Same conversion as the id-based overload, but it starts from a Parameter already in hand
        /// and resolves ElementId references through the doc argument, not the field.
        /// </summary>
        public ParameterValue GetRevitParameterValue(Document doc, Parameter param)
        {
            ParameterValue param_value = new ParameterValue();
            if (param != null)
            {
                param_value.StorageType = param.StorageType;
                string st = param.StorageType.ToString();
                // Branches on the storage type's enum name as a string, which the four literals
                // below must match exactly.
                if (st == "Integer")
                {
                    if (param.AsInteger().ToString() != string.Empty)
                    {
                        param_value.Value = param.AsInteger().ToString();
                    }
                    else
                    {
                        param_value.Value = "0";
                    }
                }
                else if (st == "String")
                {
                    // An empty string leaves Value at whatever ParameterValue starts with, and a
                    // null from AsString is assigned as null.
                    if (param.AsString() != string.Empty)
                    {
                        param_value.Value = param.AsString();
                    }
                }
                else if (st == "Double")
                {
                    if (param.AsDouble().ToString() != string.Empty)
                    {
                        param_value.Value = param.AsDouble().ToString();
                    }
                    else
                    {
                        param_value.Value = "0.0";
                    }
                }
                else if(st == "ElementId")
                {
                    if (param.AsElementId().Value.ToString() != string.Empty)
                    {
                        try
                        {
                            Element e = doc.GetElement(param.AsElementId());
                           
                            // The referenced element's name is used, or an empty string when
                            // GetElement finds nothing.
                            param_value.Value = e?.Name??"";
                        }
                        catch (Exception)
                        {
                            param_value.Value = "";
                        }
                       
                    }
                }
            }
            else
            {
                param_value.Value = "";
            }

            return param_value;
        }

        /// <summary>
        /// Returns true when the value passes the condition. Every exception makes the check pass,
        /// and so does every storage type a condition does not handle; only a condition value
        /// outside the three listed gives false.
        /// </summary>
        public bool IsParameterValueIsGood(ParameterValue param_value, string user_value, FRLogicalConditions validation)
        {

            bool result = false;
            try
            {
                // Contains is ordinal and case-sensitive: for Value "Door-A" the input "door"
                // gives false. Equals below ignores case, so "DOOR-A" matches "Door-A".
                if (validation == FRLogicalConditions.Contains)//contains
                {
                    switch (param_value.StorageType)
                    {
                        case StorageType.String:
                            result = param_value.Value.Contains(user_value);
                            break;
                        default:
                            // Non-string values cannot fail a Contains check.
                            result = true;
                            break;
                    }
                }
                else if (validation == FRLogicalConditions.EqualsTo)//=
                {
                    switch (param_value.StorageType)
                    {
                        case StorageType.String:
                            result = param_value.Value.Equals(user_value, StringComparison.InvariantCultureIgnoreCase);
                            break;
                        case StorageType.Integer:
                            // Compares as numbers, so "007" equals "7". Non-numeric user input
                            // throws, and the catch below turns that into true.
                            result = int.Parse(param_value.Value) == int.Parse(user_value);
                            break;
                        case StorageType.Double:
                            // Exact floating-point equality on parsed values: "2.5" and "2.50"
                            // match, but a value that differs only in its last digits does not.
                            result = double.Parse(param_value.Value) == double.Parse(user_value);
                            break;
                        default:
                            // ElementId and any other storage type always pass.
                            result = true;
                            break;
                    }
                }
                else if (validation == FRLogicalConditions.NotEqualsTo)//not=
                {
                    switch (param_value.StorageType)
                    {
                        case StorageType.String:
                            result = !param_value.Value.Equals(user_value, StringComparison.InvariantCultureIgnoreCase);
                            break;
                        case StorageType.Integer:
                            result = int.Parse(param_value.Value) != int.Parse(user_value);
                            break;
                        case StorageType.Double:
                            result = double.Parse(param_value.Value) != double.Parse(user_value);
                            break;
                        default:
                            // ElementId and other storage types pass here too, so they never count
                            // as "not equal".
                            result = true;
                            break;
                    }
                }


            }
            catch (Exception)
            {

                // A failed parse or a null Value leaves the element treated as passing rather than
                // rejected.
                result = true;
            }

            return result;

        }

        /// <summary>
        /// Builds a new list on each call with seven entries in a fixed order, all with String
        /// storage. Each display name comes from ParameterNameHelper, using the entry's Parameter
        /// after BuiltInParameter has been set.
        /// </summary>
        public List<CommonParameter> GetCommonParameters()
        {
            List<CommonParameter> paramList = new List<CommonParameter>();


            CommonParameter tmp1 = new CommonParameter();
            // The BuiltInParameter is given as a raw enum value cast from an integer; each later
            // entry follows the same three steps.
            tmp1.BuiltInParameter = (BuiltInParameter)(-1002001);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);

            tmp1 = new CommonParameter();
            tmp1.BuiltInParameter = (BuiltInParameter)(-1010103);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);

            tmp1 = new CommonParameter();
            tmp1.BuiltInParameter = (BuiltInParameter)(-1140422);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);


            tmp1 = new CommonParameter();
            tmp1.BuiltInParameter = (BuiltInParameter)(-1010108);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);

            tmp1 = new CommonParameter();
            tmp1.BuiltInParameter = (BuiltInParameter)(-1010109);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);


            tmp1 = new CommonParameter();
            tmp1.BuiltInParameter = (BuiltInParameter)(-1010105);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);


            tmp1 = new CommonParameter();
            tmp1.BuiltInParameter = (BuiltInParameter)(-1001405);
            tmp1.StorageType = StorageType.String;
            tmp1.Name = LabelUtils.GetLabelFor(tmp1.BuiltInParameter);
            paramList.Add(tmp1);




            return paramList;

        }



    }
}
