/*
 * Process-wide static holders for category and element lists, each kept in a full and a filtered
 * form, plus a parameter-info lookup keyed by a long id. Nothing here fills them; Reset empties them. Any code can
 * read or replace each list through its property, so every reader sees whatever was assigned last.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter.Enums;
using CategoryCollection = AlneNex.One.OneFilter.CategoryCollection;
using CustomItem = AlneNex.One.OneFilter.Models.CustomItem;
using ParameterInfo = AlneNex.One.OneFilter.Models.ParameterInfo;

namespace Support
{
    internal static class FilterCollectionCache
    {
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it. The other three lists
        /// behave the same way, and readers must allow for null before the first load.
        /// </summary>
        private static List<CategoryCollection> _allCatCollection;

        private static List<CustomItem> _allElementCollection;

        private static List<CategoryCollection> _filterAllCatCollection;

        private static List<CustomItem> _filterAllElementCollection;

        internal static List<CategoryCollection> AllCatCollection
        {
            get => _allCatCollection;
            set => _allCatCollection = value;
        }

        internal static List<CustomItem> AllElementCollection
        {
            get => _allElementCollection;
            set => _allElementCollection = value;
        }

        internal static List<CategoryCollection> FilterAllCatCollection
        {
            get => _filterAllCatCollection;
            set => _filterAllCatCollection = value;
        }

        internal static List<CustomItem> FilterAllElementCollection
        {
            get => _filterAllElementCollection;
            set => _filterAllElementCollection = value;
        }

        /// <summary>
        /// Forgets the lists and the filter's category rows and trees, so the next window loads
        /// them from the document again.
        /// </summary>
        internal static void Reset()
        {
            _allCatCollection = _filterAllCatCollection = null;
            _allElementCollection = _filterAllElementCollection = null;
            AlneNex.One.OneFilter.Utils.ListCategoryFilter = null;
            AlneNex.One.OneFilter.Constant.SelectedTreeForSetting = new List<CategoryCollection>();
            AlneNex.One.OneFilter.Constant.SelectedTreeForNameView = new List<CustomItem>();
            AlneNex.One.OneFilter.Constant.OriginalTreeForNameView = new List<CustomItem>();
        }

        /// <summary>
        /// The distinct values the parameter has on the given type rows (Type), on their elements
        /// (Instance) or on both, in order: the value box's suggestions.
        /// </summary>
        internal static List<string> GetValues(List<CustomItem> items, ParameterInfo parameter, ParameterFilterTypes kind)
        {
            var nodes = kind == ParameterFilterTypes.Instance ? new List<CustomItem>() : items.ToList();
            if (kind != ParameterFilterTypes.Type)
            {
                nodes.AddRange(items.SelectMany(i => i.Children));
            }
            return nodes.Where(n => n.ParameterInfoCollection.ContainsKey(parameter.Name)).SelectMany(n => n.ParameterInfoCollection[parameter.Name])
                .Where(p => p.HasValue && p.Value != null).Select(p => p.Value).Distinct().OrderBy(v => v).ToList();
        }
    }

    internal static class ParameterInfoCache
	{
        /// <summary>
        /// Unlike the lists, this starts as an empty dictionary, so lookups work before anything is
        /// stored. Assigning Cache swaps the whole map for every reader.
        /// </summary>
        private static Dictionary<long, ParameterInfo> _cache = new Dictionary<long, ParameterInfo>();

        internal static Dictionary<long, ParameterInfo> Cache
        {
            get => _cache;
            set => _cache = value;
        }
    }
}
