/*
 * Row model for one element in a bulk-edit preview. It shows category, family, type and id, keeps
 * the parameter's current value and builds a proposed NewValue. PrependValue and AppendValue
 * record each prefix and suffix they add, and ReplaceValue uses those records when it replaces the
 * whole value. Only CurrentValue and NewValue raise change notifications.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using System.Linq;
using AlneNex.One.Commons.Constants;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneParameter.Enums;
using DiepassMamty.Helpers;
using AlneNex.One.OneParameter.Extensions;
using AlneNex.One.OneParameter.Helpers;
using Support;

namespace AlneNex.One.OneParameter.ViewModel
{
    public class ElementVM : ViewModelBase
    {
        private string _newValue;
        private string _currentValue;
        private string _category;
        private string _family;
        private string _type;
        private long _id;
        private bool _isNested;
        private Element _revitElement;
        private readonly List<string> _prefixes = [];
        private readonly List<string> _suffixes = [];

        public ElementVM(Element element, ParameterDefinition def)
        {
            RevitElement = element;
            Category = element.Category?.Name ?? string.Empty;
            // The helper returns the family name as Item1 and the type name as Item2.
            var TnF = DiscFamilyTypeName.Instance.GetTypeAndFamilyName(element);
            var type = TnF.Item2;
            var family = TnF.Item1;

            Type = type;
            Family = family;
            Id = element.Id.Value;
            var parameter = ParameterHelper.FindParameter(element, def);
            // If the parameter is not found, the value is null; NewValue starts equal to
            // CurrentValue, so an untouched row proposes no change.
            var currentValue = parameter?.GetStringValue(def);
            CurrentValue = currentValue;
            NewValue = currentValue;
            IsNested = PluginContext2.IsFamilyDocument;
        }
        /// <summary>
        /// Builds a row from plain text without an element, leaving RevitElement null and Id at 0.
        /// </summary>
        public ElementVM(string TypeName, string FamilyName, string cate, string paraValue)
        {
            Category = cate;
            Family = FamilyName;
            Type = TypeName;
            CurrentValue = NewValue = paraValue;

        }
        public string Category
        {
            get => _category;
            set => _category = value;
        }
        public string Family
        {
            get => _family;
            set => _family = value;
        }
        public string Type
        {
            get => _type;
            set => _type = value;
        }
        public long Id
        {
            get => _id;
            set => _id = value;
        }
        public bool IsNested
        {
            get => _isNested;
            set => _isNested = value;
        }
        public string? CurrentValue
        {
            get => _currentValue;
            set
            {
                _currentValue = value;
                NotifyPropertyChanged(nameof(CurrentValue));
            }
        }
        public string? NewValue
        {
            get => _newValue;
            set
            {
                _newValue = value;
                NotifyPropertyChanged(nameof(NewValue));
            }
        }
        public Element RevitElement
        {
            get => _revitElement;
            private set => _revitElement = value;
        }

        internal void PrependValue(string prefix)
        {
            // Recorded so that ReplaceValue with EntireValue can rebuild the value around the replacement.
            _prefixes.Insert(0, prefix);
            NewValue = prefix + NewValue;
        }
        internal void AppendValue(string suffix)
        {
            _suffixes.Add(suffix);
            NewValue = NewValue + suffix;
        }
        internal void ReplaceValue(string find, string replace, ReplaceOption option, bool isCaseSensitive)
        {
            // Options other than EntireValue and MatchingValue leave the value unchanged.
            if (option is not (ReplaceOption.EntireValue or ReplaceOption.MatchingValue))
                return;
            if (option == ReplaceOption.EntireValue)
            {
                // EntireValue discards the text between the recorded affixes: with prefixes ["A-"],
                // suffixes ["-Z"] and replace "X", the result is "A-X-Z".
                NewValue = string.Join("", _prefixes) + replace + string.Join("", _suffixes);
                return;
            }

            var comparison = isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            // MatchingValue replaces only the first match, so "abcabc" with find "b" and replace
            // "X" gives "aXcabc". NewValue must be non-null, and an empty find matches at index 0,
            // which puts replace at the front.
            var index = NewValue.IndexOf(find, comparison);
            if (index < 0)
                return;
            NewValue = NewValue.Remove(index, find.Length).Insert(index, replace);
        }

        /// <summary>
        /// The family type a row made from text stands for.
        /// </summary>
        internal string TypeName => Type;

        internal Element GetElement() => RevitElement;

        /// <summary>
        /// The proposed value, which the edits change and ApplyParameterChanges writes.
        /// </summary>
        internal string GetString() => NewValue;

        internal void SetValue(string value) => NewValue = value;

        /// <summary>
        /// Shows a value just written to the model as the row's current value.
        /// </summary>
        internal void SetString(string value) => CurrentValue = value;
    }
}
