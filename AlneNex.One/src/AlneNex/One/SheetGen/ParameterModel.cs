/*
 * Holds one sheet or view parameter's current choice and fills it from a Revit parameter, from
 * typed or imported text, from another model or from a ready value, looking choices up in the
 * ParameterValuesCacheService list that matches Type. The constructor resolves Type from the
 * SelectionParameter, and the Revit-reading SetValue overloads resolve it again before they pick a
 * cached entry by integer, by element id or by display text. Assigning Value raises OnValueChanged
 * only when an earlier value existed and differs. SetValue(ParameterStringValue) and the copy from
 * another model write the fields directly, so a loaded value counts as unchanged. The text-based
 * overloads mark the owning sheet or view Modified when it was Updated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.SheetGen
{
    [Serializable]
    public class ParameterModel:ModelBase, IEquatable<ParameterModel>
    {
        /// <summary>
        /// Holds the value from before the last assignment; the silent setters make it equal to
        /// _val, so nothing counts as changed.
        /// </summary>
        private ParameterStringValue _oldval;
        private ParameterStringValue _val;
        private bool _isEnabled;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; Parameter stays null and IsModifiable
        /// stays false until they are set.
        /// </summary>
        public ParameterModel()
        {
        }

        /// <summary>
        /// Type is resolved last because ResolveDataType reads Parameter.
        /// </summary>
        public ParameterModel(SelectionParameter selectionParameter)
        {

            Parameter = selectionParameter;
            IsModifiable = true;
            Type = ResolveDataType();
        }


        /// <summary>
        /// Raised from the Value setter only when an existing value is replaced by an unequal one;
        /// XmlIgnore keeps the delegate out of serialization.
        /// </summary>
        [XmlIgnore]
        public Action<ParameterModel> OnValueChanged { get; set; }

        /// <summary>
        /// Raised by SubtleSetValue when the stored reference changes.
        /// </summary>
        [XmlIgnore]
        public Action OnValuePropagatedToSelectedItems { get; set; }

        public ParameterDataType Type
        {
            get; set;
        }

      

        public ParameterStringValue Value
        {
            // View-template and scope-box parameters that have no value yet take the first cached
            // entry on read, so they show a list choice instead of null; other types can return
            // null.
            get
            {
                if (_val == null)
                {
                    if (Type == ParameterDataType.ViewTemplate || Type == ParameterDataType.ScopeBox)
                    {
                        _val = ParameterValuesCacheService.GetCachedValues(Type).First();
                    }
                }

                return _val;
               
            }
            set
            {

                // Equality is the value's own Equals, so id entries compare by Id and others by
                // text; an equal value raises nothing.
                if (_val != null && _val.Equals(value))
                    return;
                _oldval = _val;
                _val = value;
                // A first assignment, with no earlier value, is stored without OnValueChanged;
                // only replacing an existing value counts as a change.
                if (_oldval != null && !_oldval.Equals(_val))
                {
                    OnValueChanged?.Invoke(this);
                }
                // The property notification is raised for every accepted assignment, including the
                // first.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Position of Value in the cached list for Type, found with Equals; for example, with
        /// cached entries [None, A, B] and Value B this gives 2. A value missing from the list
        /// gives -1, and a type with no list gives 0.
        /// </summary>
        public int ValueIndex
        {
            get
            {
                if (Value == null)
                {
                    if (Type == ParameterDataType.ViewTemplate || Type == ParameterDataType.ScopeBox)
                    {
                        return 0;
                    }
                }
                return ParameterValuesCacheService.GetCachedValues(Type)?.ToList().IndexOf(Value) ?? 0;
            }
        }

        public bool IsModifiable
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        private bool _parameterNotFound;

        public bool ParameterNotFound
        {
            get => _parameterNotFound;
            set => SetProperty(ref _parameterNotFound, value);
        }

        public SelectionParameter Parameter { get; set; }

        private bool _isChecked;

        /// <summary>
        /// Set when the element has no such parameter, so the cell stays locked and shows the fixed
        /// default.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        /// <summary>
        /// A model with no parameter and no value, the target of a sheet without a collection.
        /// </summary>
        public static ParameterModel Empty => new ParameterModel();

        /// <summary>
        /// The Revit parameter of the list that this model's parameter names: by id for a built-in
        /// or element parameter, else by name.
        /// </summary>
        public Autodesk.Revit.DB.Parameter Find(List<Autodesk.Revit.DB.Parameter> parameters)
        {
            if (Parameter == null)
                return null;
            return Parameter.ParameterId != -1
                ? parameters.FirstOrDefault(p => p.Id.Value == Parameter.ParameterId)
                : parameters.FirstOrDefault(p => p.Definition?.Name == Parameter.Name);
        }

        /// <summary>
        /// Loads this model from the Revit parameter, for a sheet row; the loaded value counts as
        /// unchanged.
        /// </summary>
        public void SetRevitParameter(Autodesk.Revit.DB.Parameter param, SelectionParameter sp, Element sheetView)
        {
            ParameterNotFound = param == null && !sp.IsTitleBlockBuiltIn();
            SetValue(param, sp, sheetView);
            SetValue(_val);
        }

       

        /// <summary>
        /// Compares text only, so two id entries with the same text but different Ids count as
        /// unchanged, and two null values count as equal.
        /// </summary>
        public bool IsValueChanged(ParameterModel paramSource) => Value?.StringValue != paramSource.Value?.StringValue;

        /// <summary>
        /// Checks the source's value against the cached list of this model's Type, not the
        /// source's. Each cached entry's Equals decides, so id lists match by Id and integer lists
        /// by text. A null source or value is invalid, and types without a list, such as Other,
        /// always pass.
        /// </summary>
        public bool IsValidValue(ParameterModel paramSource)
        {
            bool status = true;
            if (paramSource?.Value == null)
            {
                return false;
            }
            switch (Type)
            {
                case ParameterDataType.Bool:
                    status = ParameterValuesCacheService.BoolValues.Any(a => a.Equals(paramSource.Value));
                    break;

                case ParameterDataType.ViewOrientation:

                    status = ParameterValuesCacheService.ViewOrientationValues.Any(a => a.Equals(paramSource.Value));
                    break;

                case ParameterDataType.ViewDiscipline:
                    status = ParameterValuesCacheService.DisciplineValues.Any(a => a.Equals(paramSource.Value));
                    break;

                case ParameterDataType.DetailLevel:
                    status = ParameterValuesCacheService.DetailLevelValues.Any(a => a.Equals(paramSource.Value));
                    break;

                case ParameterDataType.ViewTemplate:
                    status = ParameterValuesCacheService.ViewTemplateValues.Any(a => a.Equals(paramSource.Value));
                    break;

                case ParameterDataType.ScopeBox:
                    status = ParameterValuesCacheService.ScopeBoxValues.Any(a => a.Equals(paramSource.Value));
                    break;
                case ParameterDataType.SheetCollection:
                    status = ParameterValuesCacheService.SheetValues.Any(a => a.Equals(paramSource.Value));
                    break;

                default:
                    break;
            }

            return status;
        }

        internal ParameterDataType ResolveDataType() => ParameterTypeHelper.ParametersType(this.Parameter);
       

        public bool IsPredefinedParameter() => this.Parameter.IsPredefinedParameter();
      
        /// <summary>
        /// A title block parameter is read from the sheet's placed title block; every other
        /// parameter goes to the two-argument overload, which ignores the element. A null sp skips
        /// the title block check.
        /// </summary>
        public void SetValue(Autodesk.Revit.DB.Parameter param, SelectionParameter sp, Element sheetView)

        {
            if (sp is SelectionParameter selectionParameter && selectionParameter.IsTitleBlockBuiltIn())
            {
                // A non-sheet element becomes null here, which ApplyTitleBlockValue treats as a
                // locked row.
                this.ApplyTitleBlockValue(sheetView as ViewSheet);
                return;
            }
          

            SetValue(param, sp);

        }

        /// <summary>
        /// Reads a view parameter. With a view and a parameter, it locks schedule view parameters
        /// and hidden ones, then picks a cached entry by integer, by element id or by text. With a
        /// view but no parameter, it locks the row and chooses a fixed default. Without a view,
        /// only level association maps to a bool entry, and everything else becomes text.
        /// </summary>
        public void SetValue(Autodesk.Revit.DB.Parameter param, SelectionParameter sp, ViewManagerView view)
        {
            if (view != null)
            {
                var paramValue = "";
                if (param != null)
                {
                    // && binds tighter than ||, so this locks a view parameter on a schedule, or
                    // any hidden parameter.
                    if (sp.IsViewParameter && view != null && view.ViewType == ViewType.Schedule ||
                        (sp.IsHidden || param.IsHidden()))
                    {
                        IsModifiable = false;
                    }

                    // Type is resolved again here because the cached list chosen below depends on
                    // it.
                    Type = ResolveDataType();
                    if (IsPredefinedParameter())
                    {
                        if (param.StorageType != StorageType.ElementId)
                        {
                            // The integer is read before the HasValue check; an unset yes/no
                            // parameter takes the first bool entry instead.
                            var i = param.AsInteger();
                            if (this.Type == ParameterDataType.Bool)
                            {
                                if (!param.HasValue)
                                {
                                    this.Value = ParameterValuesCacheService.BoolValues.First();
                                    return;
                                }
                            }
                            // Matches the stored integer against the cached integer entries; with
                            // no match, for example 3 against entries 0 and 1, null is assigned.
                            this.Value = ParameterValuesCacheService
                                .GetCachedValues(ParameterTypeHelper.ParametersType(Parameter))
                                .OfType<ParameterIntegerValue>()
                                .FirstOrDefault(a => a.IntegerValue == i);
                        }
                        else
                        {
                            // An id that is not listed, or an unset id, falls back to the first
                            // cached entry.
                            var idValues = ParameterValuesCacheService
                                .GetCachedValues(ParameterTypeHelper.ParametersType(Parameter))
                                .OfType<ParameterIdValue>();
                            this.Value = idValues.FirstOrDefault(a => a.Id == param.AsElementId().Value) ??
                                         idValues.ElementAt(0);
                        }
                    }
                    else if (Parameter.IsViewTemplate())
                    {
                        this.Value = ParameterValuesCacheService.ViewTemplateValues
                                    .FirstOrDefault(a => a.Id == param.AsElementId().Value) ??
                                ParameterValuesCacheService.ViewTemplateValues.ElementAt(0);

                    }
                    else if (Parameter.IsScopeBox())
                    {
                        var scopeBoxId = param.AsElementId();
                        // Both the API's invalid id and Constants.InvalidElementId count as unset,
                        // and then Value is left as it was.
                        if (scopeBoxId != ElementId.InvalidElementId && scopeBoxId != Constants.InvalidElementId)
                        {

                            this.Value = ParameterValuesCacheService.ScopeBoxValues
                                        .FirstOrDefault(a => a.Id == scopeBoxId.Value) ??
                                    ParameterValuesCacheService.ScopeBoxValues.ElementAt(0);

                        }

                    }
                    else
                    {
                        // Other parameters keep their formatted text in the current culture, with
                        // null becoming empty.
                        paramValue = param.GetValueString(CultureInfo.CurrentCulture);

                        this.Value = new ParameterStringValue {StringValue = paramValue ?? ""};
                    }
                }
                else
                {
                    // The view lacks this parameter, so the row is locked and IsChecked is set,
                    // and the parameter decides a fixed default.
                    IsModifiable = false;
                    IsChecked = true;
                    Type = ResolveDataType();
                    if (this.Parameter.IsScopeBox())
                    {
                        this.Value = ParameterValuesCacheService.ScopeBoxValues.ElementAt(0);
                        return;
                    }

                    // One built-in parameter, compared by its raw enum number, defaults to the
                    // second bool entry.
                    if ((long) this.Parameter.Builtin() == -1012202L)
                    {
                        this.Value = ParameterValuesCacheService.BoolValues.ElementAt(1);
                        return;
                    }

                    if (this.Parameter.Builtin() == BuiltInParameter.RELATED_LEVEL_PARAM)
                    {
                        this.Value = ParameterValuesCacheService.BoolValues.First();
                        return;
                    }
                    Type = ResolveDataType();
                }
            }
            else
            {
                // With no view and no parameter, the row is locked, checked unless the parameter
                // is a design option, and typed Bool for level association or Other for anything
                // else.
                if (param == null)
                {
                    IsModifiable = false;
                    IsChecked = !this.Parameter.IsDesignOption();
                    Type = this.Parameter.Builtin() == BuiltInParameter.RELATED_LEVEL_PARAM
                        ? ParameterDataType.Bool : ParameterDataType.Other;
                }
                else
                {
                    // By precedence this reads as (sp is SelectionParameter && IsHidden) ||
                    // param.IsHidden().
                    if (sp is SelectionParameter selectionParameter &&
                        selectionParameter.IsHidden || 
                        param.IsHidden())
                    {
                        IsModifiable = false;
                    }

                    if (this.Parameter.Builtin() == BuiltInParameter.RELATED_LEVEL_PARAM)
                    {
                        
                            if (param != null)
                            {
                                if (param.HasValue)
                                {
                                    // A set level association picks the bool entry with the same
                                    // integer, or null if none matches; an unset one takes the
                                    // first entry.
                                    this.Value = ParameterValuesCacheService.BoolValues
                                        .FirstOrDefault(a => a.IntegerValue == param.AsInteger());
                                    return;
                                }
                            }

                            this.Value = ParameterValuesCacheService.BoolValues.First();
                            return;
                       
                    }
                    // The null test is redundant at this point, because param is non-null in this
                    // branch.
                    this.Value = new ParameterStringValue
                        {StringValue = (param != null ? param.GetValueString(CultureInfo.CurrentCulture) : "")};
                }
            }
        }

        /// <summary>
        /// Reads an element's parameter for a sheet or view. Level association maps to a bool
        /// entry, predefined parameters to a cached id entry, and everything else to text. A null
        /// param still goes on: it locks only when sp is hidden, looks up id -1, which unless
        /// listed falls back to the first entry, and gives empty text.
        /// </summary>
        public void SetValue(Autodesk.Revit.DB.Parameter param, SelectionParameter sp)
        {
            if (param == null)
            {
                IsChecked = !sp.IsDesignOption();
                Type = this.Parameter.Builtin() == BuiltInParameter.RELATED_LEVEL_PARAM
                    ? ParameterDataType.Bool : ParameterDataType.Other;
            }


            // IsModifiable is reassigned on every call, so a parameter becomes editable again when
            // neither sp nor param is hidden; a null sp counts as not hidden.
            IsModifiable = !(sp != null && sp.IsHidden) && param?.IsHidden() != true;
            if (this.Parameter.Builtin() == BuiltInParameter.RELATED_LEVEL_PARAM)
            {


                var values = ParameterValuesCacheService.BoolValues;
                
                        
                        var newValue = param != null && param.HasValue ? values.FirstOrDefault(a => a.IntegerValue == param.AsInteger()) : values.First();
                        
                        this.Value = newValue;
                        return;
            }
            if (IsPredefinedParameter())
            {
                var items = ParameterValuesCacheService.GetCachedValues(ParameterTypeHelper.ParametersType(Parameter)).OfType<ParameterIdValue>();
                var id = param != null ? param.AsElementId().Value : -1L;
                // Looks up by element id, with the first cached id entry as the fallback.
                this.Value = items.FirstOrDefault(a => a.Id == id) ?? items.ElementAt(0);
                return;
            }
            this.Value = new ParameterStringValue
                {StringValue = (param != null ? param.GetValueString(CultureInfo.CurrentCulture) : "")};
        }

        /// <summary>
        /// Applies typed or imported text for a sheet. Level association and plain text mark the
        /// sheet Modified, when it was Updated, only if the text differs. The title block, null and
        /// predefined paths assign Value without touching the sheet status.
        /// </summary>
        public void SetValue(string paramValue,ISheetModel sheet)
        {
        
            if (this.Parameter.Builtin() == BuiltInParameter.RELATED_LEVEL_PARAM)
            {
                // Comparing text first means that setting the same text again leaves the sheet
                // status alone.
                if ((Value?.StringValue ?? "") != paramValue)
                {
                    // Unknown text assigns null, because no bool entry matches it.
                    this.Value = ParameterValuesCacheService.BoolValues
                        .FirstOrDefault(a => a.StringValue == paramValue);
                    if (sheet.UpdateState == UpdateStates.Updated)
                    {
                        sheet.UpdateState = UpdateStates.Modified;
                    }
                }
                return;
            }
            if (Type == ParameterDataType.TitleBlock)
            {
                ApplyTitleBlockValue(paramValue);
                return;
            }
            
          

            // The literal text "null" is treated like a null reference and resets Value to the
            // cached default.
            if ((paramValue == null) || paramValue == "null")
            {
                Value = ParameterValuesCacheService.DefaultParameterStringValue;
                
                return;
            }
            if (Parameter.IsPredefinedParameter())
            {
                var items = ParameterValuesCacheService.GetCachedValues(ParameterTypeHelper.ParametersType(Parameter)).OfType<ParameterIdValue>();
                // Matches on DisplayValue, which for grouped id entries is GroupName, a colon and
                // StringValue, for example "G: S", and falls back to the first entry.
                var match = items.FirstOrDefault(a => a.DisplayValue == paramValue);
                Value = match ?? items.First();
                return;
            }
         

            if ((Value?.StringValue ?? "") != paramValue)
            {
                Value = new ParameterStringValue { StringValue = paramValue };
                if (sheet.UpdateState == UpdateStates.Updated)
                {
                    sheet.UpdateState = UpdateStates.Modified;

                }
            }
        }

        /// <summary>
        /// Loads a value without reporting a change: both fields get it, so later assignments
        /// compare against it, and no event or notification is raised. Null or "null" becomes the
        /// cached default.
        /// </summary>
        public void SetValue(ParameterStringValue value)
        {
            if (value == null || value?.StringValue == "null")
            {
                value = ParameterValuesCacheService.DefaultParameterStringValue;
            }

            _val = value;
            _oldval = value;
        }

        /// <summary>
        /// Copies another model's value. If the text is listed for a non-Other Type, the cached
        /// entry is stored silently, unless the matching view-template or scope-box switch is off,
        /// which leaves the value unchanged. Otherwise null text or "null" resets to the default
        /// through the setter, and other text is written into the current value object in place,
        /// which raises no event. A null current value or a null source leaves things as they are.
        /// </summary>
        public void SetValue(ParameterModel paramSource, bool isViewTemplateEnabled, bool isScopeBoxEnabled)
        {
            if (Type != ParameterDataType.Other)
            {
                var cachedValue = ParameterValuesCacheService.GetCachedValues(Type).FirstOrDefault(a => a.StringValue == paramSource.Value?.StringValue);
                if (cachedValue != null)
                {
                    if (Type == ParameterDataType.ViewTemplate && !isViewTemplateEnabled)
                        return;
                    if (Type == ParameterDataType.ScopeBox && !isScopeBoxEnabled)
                        return;
                    _val = cachedValue;
                    _oldval = cachedValue;
                    return;
                }
            }

            var sourceValue = paramSource.Value;
            if (sourceValue != null && (sourceValue.StringValue == null || sourceValue.StringValue == "null"))
            {
                Value = ParameterValuesCacheService.DefaultParameterStringValue;
                return;
            }

            if (Value != null && sourceValue != null)
            {
                Value.StringValue = sourceValue.StringValue ?? "";
            }
        }

        /// <summary>
        /// Sets a value spread to several selected items. The change test uses reference identity,
        /// not Equals, so a different object with the same text still raises
        /// OnValuePropagatedToSelectedItems. OnValueChanged is never raised here, while the Value
        /// notification always is.
        /// </summary>
        public void SubtleSetValue(ParameterStringValue value)
        {
            if (value == null || value?.StringValue == "null")
            {
                value = ParameterValuesCacheService.DefaultParameterStringValue;
            }
            _oldval = _val;
            _val = value;
            if (!ReferenceEquals(_oldval, _val))
            {
                OnValuePropagatedToSelectedItems?.Invoke();
            }
            OnPropertyChanged(nameof(Value));
        }
        /// <summary>
        /// Applies text for a view. Types with a list follow the view's template and scope-box
        /// switches and mark the view Modified only when the text differs, and text not found in
        /// the list is ignored for them. For Other, null or "null" resets to the default, and other
        /// text edits the current value object in place.
        /// </summary>
        public void SetValue(string value, ViewManagerView view)
        {
            if (Type != ParameterDataType.Other)
            {
                var cachedValue = ParameterValuesCacheService.GetCachedValues(Type).FirstOrDefault(a => a.StringValue == value);
                if (cachedValue != null)
                {
                    if (Type == ParameterDataType.ViewTemplate)
                    {
                        if (!view.IsViewTemplateControlEnabled())
                            return;
                    }
                    if (Type == ParameterDataType.ScopeBox)
                    {
                        if (!view.IsScopeBoxControlEnabled())
                            return;
                    }

                    if (value != Value?.StringValue)
                    {
                        Value = cachedValue;
                        if (view.CurrentState == UpdateStates.Updated)
                        {
                            view.CurrentState = UpdateStates.Modified;

                        }
                    }
                }
                return;
            }

            if (value == null || value == "null")
            {
                Value = ParameterValuesCacheService.DefaultParameterStringValue;
                return;
            }

            if (Value == null)
            {


                // This creation goes through the setter as a first assignment, so OnValueChanged
                // is not raised before the text is filled in.
                Value = new ParameterStringValue();
            }

            if ((Value.StringValue ?? "") != value)
            {
                // Editing in place raises no OnValueChanged; only the view status records the
                // change.
                Value.StringValue = value;
                if (view.CurrentState == UpdateStates.Updated)
                {
                    view.CurrentState = UpdateStates.Modified;
                }
            }
        }


        /// <summary>
        /// Reads a sheet's title block. A missing or placeholder sheet locks the row. A single
        /// title block selects the cached entry with its type id. Several select the second cached
        /// entry and lock the row. No title block, or a type that is not listed, falls back to the
        /// first entry.
        /// </summary>
        private void ApplyTitleBlockValue(ViewSheet sheet)
        {
            ParameterIdValue value = null;
            if (sheet == null || sheet.IsPlaceholder)
            {
                IsModifiable = false;
            }
            else
            {
                List<FamilyInstance> list = sheet.FindTitleBlocks();
                // Starts invalid and takes the symbol's id only when there is exactly one title
                // block.
                ElementId invalidElementId = ElementId.InvalidElementId;
                switch (list.Count)
                {
                    case 1:
                        invalidElementId = list[0].Symbol.Id;
                        break;
                    case < 1:
                        break;
                    default:
                        value = ParameterValuesCacheService.TitleBlockValues.ElementAt(1);
                        IsModifiable = false;
                        break;
                }

                if (value == null)
                {
                    if (invalidElementId != ElementId.InvalidElementId)
                    {
                        // The type is fetched from the document; if it is missing, the invalid id
                        // is used, which then goes through the same lookup.
                        var titleBlockType = sheet.Document.GetElement(invalidElementId);
                        var titleBlockTypeId = titleBlockType == null ? ElementId.InvalidElementId : titleBlockType.Id;
                        value = ParameterValuesCacheService.TitleBlockValues.FirstOrDefault(a => a.Id == titleBlockTypeId.Value);
                    }
                }
            }

            if (value == null)
            {
                value = ParameterValuesCacheService.TitleBlockValues.First();
            }

            Value = value;
        }
        private void ApplyTitleBlockValue(string titleBlockName)
        {
            // Matches on DisplayValue, with the first title block entry as the fallback.
            Value = ParameterValuesCacheService.TitleBlockValues.FirstOrDefault(a => a.DisplayValue == titleBlockName) ?? ParameterValuesCacheService.TitleBlockValues.First();
        }
        /// <summary>
        /// Two parameters are equal by built-in id, or by name when this side has no built-in
        /// (INVALID); only this side's built-in state decides which test runs.
        /// </summary>
        public bool Equals(ParameterModel managerParameter)
        {
            if (managerParameter is null)
            {
                return false;
            }

            if (this.Parameter.Builtin() == BuiltInParameter.INVALID)
            {


                return Parameter.Name == managerParameter.Parameter.Name;
            }
            return this.Parameter.Builtin() == managerParameter.Parameter.Builtin();
        }

      

        /// <summary>
        /// Reports IsTitleBlockBuiltIn for the parameter, and false when there is none.
        /// </summary>
        internal bool IsSharedParameter()
        {
            SelectionParameter selectionParameter = this.Parameter;
            if (null == selectionParameter)
            {


                return false;
            }
            return selectionParameter.IsTitleBlockBuiltIn();
        }
    }
}
