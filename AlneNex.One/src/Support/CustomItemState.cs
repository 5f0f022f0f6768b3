/*
 * Supplies three selectors for CustomItem objects, named for name, label and title, each beside a
 * static Func slot. All three return the result of Singleton345.GetCustomItemName, so a caller
 * gets the same text for a given item whichever one it uses.
 */
using System;
using AlneNex.One.SheetLink.ProjectStandards;

namespace Support;

internal static class CustomItemState
{
    [Serializable]
    internal sealed class CustomItemNameSelectors
    {
        public static Func<CustomItem, string> SelectCustomItemName;

        public static Func<CustomItem, string> SelectCustomItemLabel;

        public static Func<CustomItem, string> SelectCustomItemTitle;

        public static readonly CustomItemNameSelectors DefaultCustomItemNameSelectors = CustomItemNameSelectorsProvider.Create();

        internal string GetCustomItemName(CustomItem a)
        {
            return Singleton345.GetCustomItemName(a);
        }

        internal string GetCustomItemLabel(CustomItem a)
        {
            return Singleton345.GetCustomItemName(a);
        }

        internal string GetCustomItemTitle(CustomItem a)
        {
            return Singleton345.GetCustomItemName(a);
        }
    }
}
