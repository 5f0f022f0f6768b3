/*
 * The filter command's rebuild of the lists its window's tabs read (written from its caller, the
 * command, which runs it right after the filter cache is reset): the category rows of the
 * collector's document, built the way the progress window's load builds them.
 */
using System.Linq;
using Support;

namespace AlneNex.One.OneFilter
{
    internal static class ModuleController
    {
        /// <summary>
        /// One row per model category with elements in the collector's document: the category filter
        /// list, and the same rows ordered by name as the Filter tab's category rows.
        /// </summary>
        internal static void InitializePropertiesLists(ElementCollector2 collector)
        {
            Utils.ListCategoryFilter = Utils.InitMarkShareParameter(collector.Document);
            Constant.SelectedTreeForSetting = Utils.ListCategoryFilter.OrderBy(c => c.Name).ToList();
        }
    }
}
