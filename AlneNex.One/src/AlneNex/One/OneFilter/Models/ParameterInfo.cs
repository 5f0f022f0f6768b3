/*
 * Describes one building-model parameter, with its value as text, its storage and unit information
 * and the filter kinds it supports, and tests that value against a value the user typed. There are
 * three comparisons: plain text tests, numeric tests after parsing Value with the invariant
 * culture, and ordering of numbers kept as text through DirectionalStringComparer. Each returns
 * false for any operator it does not handle, so the caller must pick the method that fits the
 * parameter. Equality and hashing use only Name and ParamDisplayUnitType. Value must be set before
 * any comparison.
 */
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.Enums;
using Support;
using System;
using System.Globalization;

namespace AlneNex.One.OneFilter.Models
{
    [Serializable]
    public class ParameterInfo
    {

        public ParameterInfo()
        {
        }
        public long Id { get; set; }

        public string Name { get; set; }

        public double NumericValue { get; set; }

        public string Value { get; set; }

        public bool HasValue { get; set; }
        public StorageType ParameterStorageType { get; set; }

        public FilterTypes FilterType { get; set; }

        public ParameterFilterTypes ParameterFilterType { get; set; }

        public StorageType StorageType => ParameterStorageType;

        /// <summary>Whether the parameter is read on types or on instances.</summary>
        public ParameterFilterTypes GetPreferredFilter() => ParameterFilterType;

        public int ParamUnitType { get; set; }

        public int ParamDisplayUnitType { get; set; }

        public string UnitTypeId { get; set; }

        public string SpecTypeId { get; set; }

        /// <summary>
        /// Two instances are equal when their names match exactly and their display unit types
        /// match. Id, Value and storage type are ignored, so the same parameter read from different
        /// elements counts as one entry in a set or dictionary.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            var tmpObj = (ParameterInfo)obj;

            if (Name.Equals(tmpObj.Name))
            {
                return ParamDisplayUnitType == tmpObj.ParamDisplayUnitType;
            }
            return false;
        }
        /// <summary>
        /// XOR of the two fields that Equals compares, so equal instances always get equal hash
        /// codes.
        /// </summary>
        public override int GetHashCode() => Name.GetHashCode() ^ ParamDisplayUnitType.GetHashCode();

        /// <summary>
        /// Both sides are trimmed and passed to DirectionalStringComparer, and the ordering
        /// operators act on the sign of its Compare result. For example, a positive result makes
        /// IsGreaterThan and IsGreaterThanOrEqualTo true. Text operators such as Contains are not
        /// handled here and give false.
        /// </summary>
        public bool CompareNumberAsSting(string currentValue, ParamValueFilters pValueFilter)
        {
            var comparer = new DirectionalStringComparer(true);

            currentValue = currentValue.Trim();
            var sourceValue = Value.Trim();
            var conditionResult = false;
            if (pValueFilter == ParamValueFilters.Equals)
            {
                conditionResult = comparer.Compare(sourceValue, currentValue) == 0;
            }
            else if (pValueFilter == ParamValueFilters.DoesNotEqual)
            {
                conditionResult = comparer.Compare(sourceValue, currentValue) != 0;
            }
            else if (pValueFilter == ParamValueFilters.IsGreaterThan)
            {
                conditionResult = comparer.Compare(sourceValue, currentValue) > 0;
            }
            else if (pValueFilter == ParamValueFilters.IsGreaterThanOrEqualTo)
            {
                conditionResult = comparer.Compare(sourceValue, currentValue) >= 0;
            }
            else if (pValueFilter == ParamValueFilters.IsLessThan)
            {
                conditionResult = comparer.Compare(sourceValue, currentValue) < 0;
            }
            else if (pValueFilter == ParamValueFilters.IsLessThanOrEqualTo)
            {
                conditionResult = comparer.Compare(sourceValue, currentValue) <= 0;
            }

            return conditionResult;
        }
        /// <summary>
        /// Tests trimmed text. Equals and Contains are ordinal and case-sensitive, while StartsWith
        /// and EndsWith with one string argument use the current culture. Ordering operators give
        /// false. Example: with Value " Wall-A " and input "Wall", BeginsWith is true and Equals is
        /// false.
        /// </summary>
        public bool CompareValue(string currentValue, ParamValueFilters pValueFilter)
        {
            currentValue = currentValue.Trim();
            var sourceValue = Value.Trim();
            var conditionResult = false;
            if (pValueFilter == ParamValueFilters.Equals)
            {
                conditionResult = sourceValue.Equals(currentValue);
            }
            else if (pValueFilter == ParamValueFilters.DoesNotEqual)
            {
                conditionResult = sourceValue.Equals(currentValue) == false;
            }
            else if (pValueFilter == ParamValueFilters.Contains)
            {
                conditionResult = sourceValue.Contains(currentValue);
            }
            else if (pValueFilter == ParamValueFilters.DoesNotContain)
            {
                conditionResult = !sourceValue.Contains(currentValue);
            }
            else if (pValueFilter == ParamValueFilters.BeginsWith)
            {
                conditionResult = sourceValue.StartsWith(currentValue);
            }
            else if (pValueFilter == ParamValueFilters.DoesNotBeginWith)
            {
                conditionResult = sourceValue.StartsWith(currentValue) == false;
            }
            else if (pValueFilter == ParamValueFilters.DoesNotEndWith)
            {
                conditionResult = sourceValue.EndsWith(currentValue) == false;
            }
            else if (pValueFilter == ParamValueFilters.EndsWith)
            {
                conditionResult = sourceValue.EndsWith(currentValue);
            }


            return conditionResult;
        }
        /// <summary>
        /// Value is parsed with the invariant culture on every call, so "2.5" reads as 2.5, and
        /// text that is not a number makes double.Parse throw. Matching is exact, so an input of
        /// 0.30000000000000004 is not Equals to a stored 0.3. Text operators give false.
        /// </summary>
        public bool CompareValue(double currentValue, ParamValueFilters pValueFilter)
        {

            var conditionResult = false;

            var sourceValue = double.Parse(Value, CultureInfo.InvariantCulture);

            if (pValueFilter == ParamValueFilters.Equals)
            {
                conditionResult = sourceValue == currentValue;
            }
            else if (pValueFilter == ParamValueFilters.DoesNotEqual)
            {
                conditionResult = (sourceValue == currentValue) == false;
            }
            else if (pValueFilter == ParamValueFilters.IsGreaterThan)
            {
                conditionResult = sourceValue > currentValue;
            }
            else if (pValueFilter == ParamValueFilters.IsGreaterThanOrEqualTo)
            {
                conditionResult = sourceValue >= currentValue;
            }
            else if (pValueFilter == ParamValueFilters.IsLessThan)
            {
                conditionResult = sourceValue < currentValue;
            }
            else if (pValueFilter == ParamValueFilters.IsLessThanOrEqualTo)
            {
                if (sourceValue <= currentValue)
                {
                    conditionResult = true;
                }
            }

            return conditionResult;
        }
    }
}
