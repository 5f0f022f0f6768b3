/*
 * Adds to the shared-parameter model the data of a parameter found in a document: its Revit
 * Parameter and Definition, binding kind, shared flag, GUID text, group id and category. These
 * members are plain stored values with no change notification or state tracking.
 */
using System.Linq;

using Autodesk.Revit.DB;

using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.Core.Models;

public class ParameterBase : SharedParameterInfo
{
    private Parameter _existingParameter;
    private Definition _paramDefinition;
    private bool _isInstance;
    private bool _isShared;
    private string _guidValue;
    private string _parameterGroup;
    private CategoryInfo _selectedCategory;

    public ParameterBase()
    {
    }

    public ParameterBase(Definition definition)
    {
        ParamDefinition = definition;
        Name = definition.Name;

        ParameterGroup = definition.GetGroupTypeId()?.TypeId ?? string.Empty;
        // The base constructor has already chosen the String entry; this replaces it with the list
        // entry whose Key equals the definition's data type, or with null if none matches, and
        // only a match gets its TypeId set.
        ParameterType = ParameterTypesLst.FirstOrDefault(a => a.Key == definition.GetDataType());
        if (ParameterType != null)
            ParameterType.TypeId = definition.GetDataType().TypeId;
    }

    public Parameter ExistingParameter
    {
        get => _existingParameter;
        set => _existingParameter = value;
    }

    public Definition ParamDefinition
    {
        get => _paramDefinition;
        set => _paramDefinition = value;
    }

    public bool IsInstance
    {
        get => _isInstance;
        set => _isInstance = value;
    }

    public bool IsShared
    {
        get => _isShared;
        set => _isShared = value;
    }

    public string GuidValue
    {
        get => _guidValue;
        set => _guidValue = value;
    }

    public string ParameterGroup
    {
        get => _parameterGroup;
        set => _parameterGroup = value;
    }

    public CategoryInfo SelectedCategory
    {
        get => _selectedCategory;
        set => _selectedCategory = value;
    }
}
