using System;
using AlneNex.One.Commons.Helpers.Localization;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.Extensions
{
    public static class EnumExtentions
    {
        public static EnumInfo AsEnumInfo(this object value)
        {
            var enumItem = new EnumInfo();
            enumItem.Code = (int)value;
            enumItem.Value = value.ToString();
            enumItem.Text = FindText($"TG-{value.GetType().Name}-{value}");
            return enumItem;
        }

        private static string FindText(string key)
        {
            try { return Localization.LanguageDictionary[key].ToString(); } catch (Exception) { }
            return string.Empty;
        } 
    }
}
