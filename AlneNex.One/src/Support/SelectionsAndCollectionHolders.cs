/*
 * Each static field starts null and is shared by every caller, so the code that assigns a slot
 * must run before any code reads it.
 */
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;


namespace Support
{
    internal sealed class SelectionsViewModelHolder
    {
        internal static SelectionsViewModel SelectionsViewModelInstance;
    }

    internal sealed class FamilyTypeMapHolder
    {
        internal static Dictionary<FamilyTypeInfo, FamilyTypeInfo> FamilyTypeMap;
    }

    internal sealed class CategoryEnumeratorHolder
    {
        /// <summary>
        /// An enumerator keeps its position, so every reader shares and advances one cursor;
        /// starting over needs a new enumerator stored here.
        /// </summary>
        internal static IEnumerator<Category> CategoryEnumerator;
    }

    internal sealed class DataTableHolder
    {
        internal static DataTable DataTableInstance;
    }

    internal sealed class ComboItemListHolder
    {
        internal static List<IComboxItemModel> ComboItems;
    }
}
