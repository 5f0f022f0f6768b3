/*
 * Describes an enumeration member with a text of a language dictionary, read from the dictionary's
 * static property of the given name each time the description is asked for, so it follows the
 * current language.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace AlneNex.One.EnumHelpers
{
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly Type _dictionary;
        private readonly string _key;

        public LocalizedDescriptionAttribute(Type dictionary, string key)
        {
            _dictionary = dictionary;
            _key = key;
        }

        /// <summary>
        /// A key the dictionary does not hold gives the key itself.
        /// </summary>
        public override string Description =>
            _dictionary.GetProperty(_key, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as string ?? _key;
    }
}
