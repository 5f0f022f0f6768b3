/*
 * Describes one parameter found on elements or in a family, read from a Revit Parameter or
 * FamilyParameter: its name, shared GUID, instance or type source, string or number value type,
 * source and unit type. It also collects parent category ids. Equality and hashing both go through
 * ParameterDefinitionComparer, so definitions can be grouped or deduplicated.
 */
using System.Linq;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

using DiepassMamty.Helpers;

using AlneNex.One.OneParameter.Comparers;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Extensions;
using AlneNex.One.OneParameter.Helpers;
using AlneNex.One.Revit.Extensions;

using Support;

namespace AlneNex.One.OneParameter;

public class ParameterDefinition
{
    private readonly List<long> _parentCategoryIds = [];
    private string _name;
    private string _guid;
    private ParameterSource _parameterSource;
    private Enums.ValueType _valueType;
    private Source _source;
    private bool _isFamilyParameter;
    private string _unitTypeId;
    public ParameterDefinition(Parameter parameter)
    {
        Name = parameter.Definition.Name;
        // Only shared parameters carry a GUID; the others get TextValueHolder.Text.
        Guid = parameter.IsShared ? parameter.GUID.ToString() : TextValueHolder.Text;

        // A parameter read from an element type is a type parameter; any other is an instance one.
        ParameterSource = parameter.Element is ElementType ? ParameterSource.Type : ParameterSource.Instance;
        ValueType = GetValueType(parameter.StorageType);
        Source = parameter.GetSource();
        // A unit type is read only for Double storage; other definitions keep a null UnitTypeId.
        if (ValueType == Enums.ValueType.Number)
            UnitTypeId = parameter.ExtractUnitTypeId(PluginContext2.LoggerInstance);
    }
    public ParameterDefinition(FamilyParameter parameter)
    {
        Name = parameter.Definition.Name;
        Guid = parameter.IsShared ? parameter.GUID.ToString() : TextValueHolder.Text;
        ParameterSource = parameter.IsInstance ? ParameterSource.Instance : ParameterSource.Type;
        ValueType = GetValueType(parameter.StorageType);
        Source = parameter.GetSource();
        // Family parameters are flagged here, and this path reads the unit type without passing a
        // logger.
        IsFamilyParameter = true;
        if (ValueType == Enums.ValueType.Number)
            UnitTypeId = parameter.ExtractUnitTypeId();
    }
    public List<long> ParentCategoryIds => _parentCategoryIds;
    public string Name
    {
        get => _name;
        private set => _name = value;
    }
    public string Guid
    {
        get => _guid;
        set => _guid = value;
    }
    public ParameterSource ParameterSource
    {
        get => _parameterSource;
        private set => _parameterSource = value;
    }
    /// <summary>
    /// The shared parameter's GUID; null for a parameter that has none, so such definitions
    /// compare by their other fields.
    /// </summary>
    public System.Guid? GuidValue => System.Guid.TryParse(Guid, out var guid) ? guid : null;
    public Enums.ValueType ValueType
    {
        get => _valueType;
        private set => _valueType = value;
    }
    /// <summary>
    /// Whether the parameter shows on instances or on types, which the comparer checks besides
    /// Source, so an instance and a type parameter of one name stay apart.
    /// </summary>
    public ParameterSource DisplaySource => ParameterSource;
    /// <summary>
    /// The names of the categories the definition was found in, joined by commas.
    /// </summary>
    public string CategoryNames => string.Join(", ", ParentCategoryIds.Select(CategoryCache.GetName));

    public Source Source
    {
        get => _source;
        private set => _source = value;
    }
    public bool IsFamilyParameter
    {
        get => _isFamilyParameter;
        set => _isFamilyParameter = value;
    }
    public string UnitTypeId
    {
        get => _unitTypeId;
        private set => _unitTypeId = value;
    }
    /// <summary>
    /// Only Double storage maps to Number; Integer, ElementId, String and None all become String.
    /// </summary>
    private Enums.ValueType GetValueType(StorageType storageType)
    {
        var retVal = Enums.ValueType.String;
        if (storageType == StorageType.Double)
            retVal = Enums.ValueType.Number;
        return retVal;
    }
    /// <summary>
    /// Skips -1 and ids already present, so the list stays distinct and keeps insertion order;
    /// adding 5, -1, 5 and 7 leaves [5, 7].
    /// </summary>
    public void TryAddParentCategoryId(long id)
    {
        if (id == -1)
            return;
        if (!_parentCategoryIds.Contains(id))
            _parentCategoryIds.Add(id);
    }
    /// <summary>
    /// Both overrides use a new ParameterDefinitionComparer on each call, so Equals and GetHashCode
    /// agree for dictionaries and sets.
    /// </summary>
    public override bool Equals(object obj) => obj is ParameterDefinition p && new ParameterDefinitionComparer().Equals(this, p);
    public override int GetHashCode() => new ParameterDefinitionComparer().GetHashCode(this);
}
