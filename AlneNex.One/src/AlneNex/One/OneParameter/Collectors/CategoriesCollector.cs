/*
 * Lists the model categories the tool can offer: the allowed model categories from the document
 * settings plus their subcategories, narrowed to several BuiltInCategory ranges and Parts. In a
 * family document the family's own category is added when it is missing. GetCategoryDefinitions
 * maps the result to CategoryDefinition objects and materialises the list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneParameter.Core.Config;
using AlneNex.One.OneParameter.Model;
using AlneNex.One.Revit.Extensions;
using Support;

namespace AlneNex.One.OneParameter.Collectors;

public class CategoriesCollector
{
    private readonly UIApplication _uiApp;

    public CategoriesCollector(UIApplication uiApp)
    {
        _uiApp = uiApp;
    }

    public IEnumerable<CategoryDefinition> GetCategoryDefinitions(bool inActiveViewOnly = false)
    {
        return GetCategories(inActiveViewOnly).Select(a => a.GetCategoryDefinition()).ToList();
    }

    private bool IsModelCategoryAllowed(Category c)
    {
        return c.CategoryType == CategoryType.Model && Core.Config.Application.AllowedCategories.Contains(c);
    }

    private IEnumerable<Category> GetCategories(bool inActiveViewOnly = false)
    {
        var doc = _uiApp.ActiveUIDocument.Document;
        var allRecordCategories = doc.Settings.Categories.Cast<Category>().Where(IsModelCategoryAllowed);

        var categories = allRecordCategories
            .SelectMany(a => a.SubCategories.Cast<Category>());

        var cat = allRecordCategories
            .Concat(categories)
            .Select(a => new { a, bip = a.BuiltInCategory })
            .Where(a => a.bip is <= BuiltInCategory.OST_Cornices and >= BuiltInCategory.OST_ElectricalFixtures
                        || a.bip is >= BuiltInCategory.OST_FabricAreas and <= BuiltInCategory.OST_Reinforcement
                        || a.bip is <= BuiltInCategory.OST_CurtainWallMullions and >= BuiltInCategory.OST_TelephoneDevices
                        || a.bip is >= BuiltInCategory.OST_KeynoteTags and <= BuiltInCategory.OST_RoomTags
                        || a.bip is <= BuiltInCategory.OST_GenericModel and >= BuiltInCategory.OST_DataDevices
                        || a.bip == BuiltInCategory.OST_Parts)
            .Select(a => a.a)
            .ToList();

        if (inActiveViewOnly && doc.ActiveView is { } activeView)
        {
            var viewCategoryIds = new FilteredElementCollector(doc, activeView.Id)
                .WhereElementIsNotElementType()
                .Where(e => e.Category != null)
                .Select(e => e.Category.Id)
                .ToHashSet();
            cat = cat.Where(c => viewCategoryIds.Contains(c.Id)
                                 || (c.Parent != null && viewCategoryIds.Contains(c.Parent.Id)))
                .ToList();
        }

        if (doc.IsFamilyDocument)
        {
            var familyCategory = doc.OwnerFamily.FamilyCategory;
            // The family category is added even when it fails the range test, and Contains keeps
            // it from appearing twice.
            if (!cat.Contains(familyCategory))
            {
                cat.Add(familyCategory);
            }
        }

        return cat;
    }
}
