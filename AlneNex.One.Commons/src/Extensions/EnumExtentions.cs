/*
 * Wraps a boxed enum value in an EnumInfo carrying its integer, its name and display text from the
 * shared resource lookup.
 */
using System;
using AlneNex.One.LanDict.LanguageDictionary;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.Extensions
{
    public static class EnumExtentions
    {
        public static EnumInfo AsEnumInfo(this object value)
        {
            var enumItem = new EnumInfo();
            // Unboxing to int throws unless value is a boxed int or int-based enum.
            enumItem.Id = (int)value;
            enumItem.Value = value.ToString();
            // For member Red of an enum Color the key is TG-Color-Red.
            enumItem.Text = FindText($"TG-{value.GetType().Name}-{value}");
            return enumItem;
        }

        private static string FindText(string key)
        {
            return ResourceUtility.GetResourceByKey(key);
        } 
    }
}
