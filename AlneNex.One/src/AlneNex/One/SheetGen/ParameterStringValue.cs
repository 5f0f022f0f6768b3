/*
 * Defines the value types for parameter choices: a plain text value, an element-id value and an
 * integer value. Text values compare by StringValue, while id values compare by Id alone, so a
 * cached id entry matches whatever its text is. Integer values keep text equality. DisplayValue
 * adds a group prefix for ordinary id entries.
 */
using System;

namespace AlneNex.One.SheetGen
{
    [Serializable]
    public class ParameterStringValue:IEquatable<ParameterStringValue>
    {
  
        public string StringValue { get; set; }
    
        /// <summary>
        /// The text shown in lists; the base class shows StringValue unchanged.
        /// </summary>
        public virtual string DisplayValue
        {
            get { return StringValue; }
        }

        public virtual bool Equals(ParameterStringValue other)
        {
            if (other == null)
            {
                return false;
            }
            return StringValue == other.StringValue;
        }

        public override bool Equals(object obj)
        {
            var parameterStringValue = obj as ParameterStringValue;
            if (parameterStringValue == null)
            {
                return false;
            }
            return StringValue == parameterStringValue.StringValue;

        }

        /// <summary>
        /// A null text hashes to -1, which matches Equals, where two null texts are equal.
        /// </summary>
        public override int GetHashCode()
        {
            var stringValue = StringValue;
            if (stringValue == null)
            {
                return -1;
            }
            return stringValue.GetHashCode();
        }
    }
    [Serializable]
    public class ParameterIdValue : ParameterStringValue
    {
        /// <summary>
        /// Id 0 is used by CreateEmptyValue and Id 1 by CreateMultipleValuesPlaceholder;
        /// DisplayValue shows both without a group.
        /// </summary>
        public long Id { get; set; }

        public bool IsHidden { get; set; }
        public string GroupName { get; set; }

        public override string DisplayValue
        {
            get
            {
                // For example, GroupName G, StringValue S and Id 42 give "G: S", while Id 0 or an
                // empty group gives just "S".
                if (Id == 0L || Id == 1L || string.IsNullOrEmpty(GroupName))
                {
                    return StringValue;
                }
                return GroupName + ": " + StringValue;
            }
        }

        internal static ParameterIdValue CreateEmptyValue()
        {
            ParameterIdValue parameterIdValue = new ParameterIdValue();
            parameterIdValue.StringValue = DefaultParameters.None.Value;
            parameterIdValue.Id = 0L;
            return parameterIdValue;
        }

        /// <summary>
        /// A hidden entry with Id 1 whose text wraps the separator value in angle brackets.
        /// </summary>
        internal static ParameterIdValue CreateMultipleValuesPlaceholder()
        {
            ParameterIdValue parameterIdValue = new ParameterIdValue();
            parameterIdValue.StringValue = $"<{DefaultParameters.SeparatorValue.Value}>";
            parameterIdValue.Id = 1L;
            parameterIdValue.IsHidden = true;
            return parameterIdValue;
        }
        public override bool Equals(ParameterStringValue other)
        {
            if (other == null)
            {
                return false;
            }
            var parameterIdValue = other as ParameterIdValue;
            return parameterIdValue != null && Id == parameterIdValue.Id;
        }
        public override bool Equals(object obj)
        {
            var parameterIdValue = obj as ParameterIdValue;
            if (parameterIdValue == null)
            {
                return false;
            }
            return this.Id == parameterIdValue.Id;
        }
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }
    /// <summary>
    /// An integer-backed entry, used for the bool choices; it keeps text equality because it does
    /// not override Equals.
    /// </summary>
    [Serializable]
    public class ParameterIntegerValue : ParameterStringValue
    {
        public int IntegerValue { get; set; }
        public bool IsHidden { get; set; }

    }
}
