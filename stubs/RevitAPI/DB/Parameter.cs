// Revit API stand-in (host program): a value of an element. Tests make one with a constructor and Element.AddParameter.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Parameter : APIObject
    {
        private static long nextParameterId = 900000;
        private object value;

        /// <summary>Stand-in: a project (or family) parameter of the given name; value null leaves it without value.</summary>
        public Parameter(string name, StorageType storageType, object value = null)
            : this(new InternalDefinition(name, SpecFor(storageType)), storageType, value, new ElementId(nextParameterId++)) { }

        /// <summary>Stand-in: a built-in parameter (its Id is the enum value, as in Revit).</summary>
        public Parameter(BuiltInParameter builtInParameter, StorageType storageType, object value = null)
            : this(new InternalDefinition(builtInParameter.ToString(), SpecFor(storageType)) { BuiltInParameter = builtInParameter }, storageType, value, new ElementId((long)builtInParameter)) { }

        /// <summary>Stand-in: a shared parameter with its GUID.</summary>
        public Parameter(string name, Guid guid, StorageType storageType, object value = null)
            : this(new InternalDefinition(name, SpecFor(storageType)), storageType, value, new ElementId(nextParameterId++)) { GUID = guid; }

        /// <summary>Stand-in: a parameter of the given definition (its data type and group come from it).</summary>
        public Parameter(Definition definition, StorageType storageType, object value = null)
            : this(definition as InternalDefinition ?? new InternalDefinition(definition.Name, definition.GetDataType()) { ParameterGroupId = definition.GetGroupTypeId() },
                   storageType, value, definition is InternalDefinition d ? d.Id : new ElementId(nextParameterId++))
        {
            if (definition is ExternalDefinition external) GUID = external.GUID;
        }

        private Parameter(InternalDefinition definition, StorageType storageType, object value, ElementId id)
        {
            Definition = definition;
            StorageType = storageType;
            Id = id;
            if (definition.Id == null || definition.Id == ElementId.InvalidElementId) definition.Id = id;
            this.value = Normalize(value);
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public ElementId Id { get; }
        public Element Element { get; internal set; }
        public Guid GUID { get; set; } = Guid.Empty;
        public bool IsShared => GUID != Guid.Empty;
        public new bool IsReadOnly { get; set; }
        public bool UserModifiable { get; set; } = true;
        public bool IsInformational { get; set; }
        public bool HasValue => value != null;

        internal Parameter Copy() => new Parameter((InternalDefinition)Definition, StorageType, value, Id)
        { GUID = GUID, IsReadOnly = IsReadOnly, UserModifiable = UserModifiable };

        public string AsString() => StorageType == StorageType.String ? value as string : null;
        public int AsInteger() => StorageType == StorageType.Integer && value is int i ? i : 0;
        public double AsDouble() => StorageType == StorageType.Double && value is double d ? d : 0.0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId && value is ElementId id ? id : ElementId.InvalidElementId;

        public string AsValueString() => AsValueString(null);
        public string AsValueString(FormatOptions options)
        {
            if (value == null) return StorageType == StorageType.String ? null : string.Empty;
            switch (StorageType)
            {
                case StorageType.Integer:
                    if (Definition.GetDataType() == SpecTypeId.Boolean.YesNo) return AsInteger() == 0 ? "No" : "Yes";
                    return AsInteger().ToString(CultureInfo.CurrentCulture);
                case StorageType.Double:
                    return AsDouble().ToString("0.###", CultureInfo.CurrentCulture);
                case StorageType.ElementId:
                    var element = Element?.Document?.GetElement(AsElementId());
                    return element != null ? element.Name : (AsElementId() == ElementId.InvalidElementId ? "<None>" : AsElementId().ToString());
                default:
                    return AsString();
            }
        }

        public bool Set(string value) => StorageType == StorageType.String && Assign(value);
        public bool Set(int value) => StorageType == StorageType.Integer && Assign(value);
        public bool Set(double value) => StorageType == StorageType.Double && Assign(value);
        public bool Set(ElementId value) => StorageType == StorageType.ElementId && Assign(value);

        public bool SetValueString(string text)
        {
            switch (StorageType)
            {
                case StorageType.Double: return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var d) && Set(d);
                case StorageType.Integer: return int.TryParse(text, out var i) && Set(i);
                case StorageType.String: return Set(text);
                default: return false;
            }
        }

        public bool ClearValue() => Assign(null);

        public ForgeTypeId GetTypeId() => (Definition as InternalDefinition)?.GetParameterTypeId() ?? new ForgeTypeId(string.Empty);
        public ForgeTypeId GetUnitTypeId() => Definition.GetDataType() == SpecTypeId.Length ? UnitTypeId.Feet : UnitTypeId.General;

        private bool Assign(object newValue)
        {
            if (IsReadOnly) return false;
            var document = Element?.Document;
            if (document != null && Element.Id != ElementId.InvalidElementId) document.EnsureModifiable();
            var old = value;
            value = Normalize(newValue);
            if (document != null) { document.IsModified = true; document.RecordUndo(() => value = old); }
            return true;
        }

        private object Normalize(object v)
        {
            switch (StorageType)
            {
                case StorageType.Integer: return v == null ? null : (object)Convert.ToInt32(v, CultureInfo.InvariantCulture);
                case StorageType.Double: return v == null ? null : (object)Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case StorageType.ElementId: return v is ElementId ? v : v == null ? null : new ElementId(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                case StorageType.String: return v?.ToString();
                default: return v;
            }
        }

        private static ForgeTypeId SpecFor(StorageType storageType)
        {
            switch (storageType)
            {
                case StorageType.Integer: return SpecTypeId.Int.Integer;
                case StorageType.Double: return SpecTypeId.Number;
                case StorageType.ElementId: return new ForgeTypeId(string.Empty);
                default: return SpecTypeId.String.Text;
            }
        }
    }
}
