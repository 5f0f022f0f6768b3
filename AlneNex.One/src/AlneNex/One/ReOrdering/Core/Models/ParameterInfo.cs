/*
 * Wraps one Revit parameter of an Instance and keeps its stored Value next to a pending
 * ModifiedValue. Setting a different ModifiedValue tells subscribers, such as the owning Instance,
 * whether the edit now differs from Value. Equality rests on Name and Id only. Clone carries the
 * identity and the evaluator over to another instance, but none of the values.
 */
using System;
using Autodesk.Revit.DB;

using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models.Constants;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;

namespace AlneNex.One.ReOrdering.Core.Models;

public class ParameterInfo(
) : ModelBase
{
    #region Private Fields

    private MyEventHandler _onValueModifiedChange;
    private bool _isValid = true;
    private string _modifiedValue;
    private string _value;
    private Parameter _parameter;
    private Definition _definition;
    private long _id;
    private string _name;
    private StorageType _parameterStorageType;
    private Action<ParameterInfo> _evaluateParameter;
    private Instance _instance;
    private bool _isReadOnly;

    #endregion Private Fields

    #region Public Events

    /// <summary>
    /// Explicit accessors keep the delegate in a field, so ModifiedValue can check it for null and
    /// invoke it directly.
    /// </summary>
    public event MyEventHandler OnValueModifiedChange
    {
        add => _onValueModifiedChange += value;
        remove => _onValueModifiedChange -= value;
    }

    #endregion Public Events

    #region Public Properties

    public Parameter Parameter { get => _parameter; set => _parameter = value; }

    public Definition Definition { get => _definition; set => _definition = value; }

    public long Id { get => _id; set => _id = value; }

    public string Name { get => _name; set => _name = value; }

    public string Value
    {
        get => _value;
        set
        {
            _value = value;
            OnPropertyChanged(nameof(Value));
        }
    }

    public bool IsValid { get => _isValid; set => _isValid = value; }

    public string ModifiedValue
    {
        get => _modifiedValue;
        set
        {
            // Assigning the same text raises neither the event nor a property change.
            if (_modifiedValue == value) return;
            _modifiedValue = value;

            if (_onValueModifiedChange is not null)
            {
                // Example: with a Value of "5", setting "7" reports Modified, and setting "5"
                // again reports Existing, so undoing an edit clears the modified state.
                if (ModifiedValue != Value)

                    _onValueModifiedChange(this, new MyEventArgs(UpdateStates.Modified)
                    {
                    });
                else
                    _onValueModifiedChange(this, new MyEventArgs(UpdateStates.Existing)
                    {
                    });
            }

            OnPropertyChanged(nameof(ModifiedValue));
        }
    }

    public StorageType ParameterStorageType { get => _parameterStorageType; set => _parameterStorageType = value; }

    public Action<ParameterInfo> EvaluateParameter
    {
        get => _evaluateParameter;
        internal set => _evaluateParameter = value;
    }

    public Instance Instance
    {
        get => _instance;
        internal set => _instance = value;
    }

    public bool IsReadOnly
    {
        get => _isReadOnly;
        internal set => _isReadOnly = value;
    }

    #endregion Public Properties

    #region Public Methods

    public override bool Equals(object obj)
    {
        // The type must match exactly. The owning Instance isn't compared, so the same parameter
        // on two instances counts as equal.
        if (obj is null || GetType() != obj.GetType()) return false;

        var other = (ParameterInfo)obj;

        if (Name == other.Name)
            return Id == other.Id;
        return false;
    }

    public override int GetHashCode()
    {
        // XOR of both hashes gives equal hashes for equal Name and Id. Name must be non-null here.
        return Name.GetHashCode() ^ Id.GetHashCode();
    }

    /// <summary>
    /// Value, ModifiedValue and IsValid aren't copied, and the event has no subscribers, so the
    /// clone starts unedited and valid until its values are filled.
    /// </summary>
    public ParameterInfo Clone(Instance instance)
    {
        var result = new ParameterInfo();

        result.Parameter = Parameter;
        result.Definition = Definition;
        result.ParameterStorageType = ParameterStorageType;
        result.Name = Name;
        result.Id = Id;
        result.Instance = instance;
        result.EvaluateParameter = EvaluateParameter;
        result.IsReadOnly = IsReadOnly;

        return result;
    }

    /// <summary>
    /// The parameter's current text in the model: text as stored, numbers and element ids as
    /// displayed.
    /// </summary>
    internal string ReadValue()
    {
        if (Parameter is null) return null;
        return Parameter.StorageType == StorageType.String ? Parameter.AsString() : Parameter.AsValueString();
    }

    /// <summary>
    /// Writes text into the model parameter; this must run inside a transaction. An integer
    /// parameter takes whole numbers only, and a number parameter takes the text as displayed.
    /// </summary>
    internal bool SetValue(string value)
    {
        switch (Parameter?.StorageType)
        {
            case StorageType.String:
                return Parameter.Set(value ?? string.Empty);
            case StorageType.Integer:
                return int.TryParse(value, out var number) && Parameter.Set(number);
            case StorageType.Double:
                return Parameter.SetValueString(value);
            default:
                return false;
        }
    }

    /// <summary>
    /// Takes the text the model now holds as the stored value and ends any pending edit.
    /// </summary>
    internal void SaveValue(string value)
    {
        Value = value;
        ModifiedValue = value;
    }

    #endregion Public Methods
}

