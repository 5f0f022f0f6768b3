/*
 * Sets up the shared AppState and CategoryState2 for a session and reads the document's category
 * collections once. It then builds category trees with children on request.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.ReOrdering.Core.Models;
using Support;
using Document = Autodesk.Revit.DB.Document;

namespace AlneNex.One.ReOrdering.Core;

/// <summary>
/// Provides the ReOrder Core entry point
/// </summary>
public class TempEntryPoint
{
    private readonly List<CategoryCollection> CategoryCollections;

    public TempEntryPoint(UIDocument uiDoc)
    {
        // Both Initialize calls run before GetCategories, so the categories are loaded only after
        // the shared state is in place.
        AppState.Initialize(uiDoc);
        CategoryState2.Initialize();
        CategoryCollections = CategorySorting.GetCategories(uiDoc.Document);
    }

    public List<InstanceCategory> GetCategoriesWithChildren(Document doc)
    {
        // Passes the collections loaded in the constructor, not a fresh read of doc.
        return CategorySorting.GetCategoriesWithChildren(doc, CategoryCollections);
    }
}
