/*
 * Holds static state that the reordering code shares across the whole process: category
 * collections, the main window, the active UI document and a logger.
 */
using System.Collections.Generic;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.Models;

namespace Support;

internal static partial class CategoryState2
{
    private static List<long> worksetIds;

    internal static List<CategoryCollection> CategoryCollections { get; set; }

    internal static List<CategoryCollection> AnnotationCategoryCollections { get; set; }
}

internal static partial class AppState
{
    internal static AlneNexWindow MainWindow { get; set; }

    internal static UIDocument ActiveUIDocument { get; set; }

    /// <summary>
    /// Created with fixed names when AppState is first used, before any Initialize call runs.
    /// </summary>
    internal static Logger LoggerInstance { get; set; } = new("AlneNexOne", "ReOrdering");
}
