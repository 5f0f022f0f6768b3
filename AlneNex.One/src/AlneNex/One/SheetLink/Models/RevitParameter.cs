/*
 * One parameter column the tool can export: which parameter it is (Id, its Kind key), where it
 * comes from, how its values are stored, whether it is read from the element's type and whether
 * the model lets it be written. Kind identifies the parameter across categories and documents: the
 * built-in parameter, the shared parameter's GUID or the project parameter's name. Repeated names
 * get a DisplayNameIndex (see ParamNameGroupUniqueHandler), which the column header shows.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetLink.Enums;

namespace AlneNex.One.SheetLink.Models
{
    public class RevitParameter : ModelBase
    {
        private bool _isSelected;

        public long Id { get; set; }

        public string Name { get; set; }

        public string LocalizationKey { get; set; }

        public string UnlocalizedName { get; set; }

        public OtherParamTypes OtherParamType { get; set; }

        public string StorageType { get; set; }

        public string FieldType { get; set; }

        public long ValueCategory { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsType { get; set; }

        public bool IsVisible { get; set; } = true;

        public string Value { get; set; }

        public string Kind { get; set; }

        public int DisplayNameIndex { get; set; }

        public List<CategoryCollection> Category { get; set; } = new List<CategoryCollection>();

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public string DisplayName => Name;

        /// <summary>The column header: the name, numbered from the second parameter of that name on.</summary>
        public string HeaderName => DisplayNameIndex > 1 ? $"{DisplayName} ({DisplayNameIndex})" : DisplayName;

        public static string KindOf(Parameter parameter)
        {
            if (parameter.Definition is InternalDefinition definition && definition.BuiltInParameter != BuiltInParameter.INVALID)
                return "B:" + (long)definition.BuiltInParameter;
            return parameter.IsShared ? "S:" + parameter.GUID : "P:" + parameter.Definition.Name;
        }

        /// <summary>The parameter of the element (or of its type, for a type column) this column stands for.</summary>
        public Parameter Find(Element element)
        {
            var owner = IsType ? element?.Document?.GetElement(element.GetTypeId()) : element;
            if (owner == null || string.IsNullOrEmpty(Kind)) return null;
            var key = Kind.Substring(2);
            switch (Kind[0])
            {
                case 'B': return owner.get_Parameter((BuiltInParameter)long.Parse(key));
                case 'S': return owner.get_Parameter(Guid.Parse(key));
                default: return owner.LookupParameter(key);
            }
        }

        public static RevitParameter Create(Parameter parameter, bool isType, OtherParamTypes source) => new RevitParameter
        {
            Id = parameter.Id.Value,
            Name = parameter.Definition.Name,
            Kind = KindOf(parameter),
            StorageType = parameter.StorageType.ToString(),
            IsReadOnly = parameter.IsReadOnly,
            IsType = isType,
            OtherParamType = source,
        };

        public override string ToString() => HeaderName;
    }
}
