/*
 * Turns the picked categories into a Revit CategorySet by resolving each id, caching each result
 * per id for the life of the context. Names of ids that resolve to null or throw go into
 * FailedCategories, which every GetCategorySet call clears first, so read it after the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using ICustomLogger = AlneNex.One.Commons.Interfaces.ICustomLogger;

namespace AlneNex.One.ParaManager.Models
{
    public class ParameterCategoryContext
    {
        public ParameterCategoryContext(Document document, ICustomLogger logger)
        {
            Logger = logger;
            Document = document;
            Application = document.Application;
            Categories = Document.Settings.Categories;
        }

        public Document Document { get; set; }

        public RevitApplication Application { get; set; }

        public Categories Categories { get; set; }

        public List<string> FailedCategories { get; set; } = [];

        private readonly ICustomLogger Logger;

        /// <summary>
        /// A null result is cached too, so an unresolved id is not looked up again on later calls
        /// and is reported as failed each time; a throwing lookup stores nothing and is retried.
        /// </summary>
        private readonly Dictionary<long, Category> categoriesDic = [];

        public CategorySet GetCategorySet(List<CategoryInfo> selectedCategories)
        {
            FailedCategories.Clear();

            CategorySet categories = new();

            for (int i = 0; i < selectedCategories.Count; i++)
            {
                long id = selectedCategories[i].Id;

                try
                {
                    if (!categoriesDic.ContainsKey(id))
                    {
                        categoriesDic[id] = GetCategory(id);
                    }

                    Category category = categoriesDic[id];
                    if (category is not null)
                    {
                        _ = categories.Insert(category);
                    }
                    else
                    {
                        FailedCategories.Add(selectedCategories[i].Name);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);

                    // For id -2000279 a failed lookup is not reported: the category is read
                    // straight from the document's categories and inserted anyway.
                    if (id == -2000279)
                    {
                        _ = categories.Insert(Categories.get_Item((BuiltInCategory)id));
                    }
                    else
                    {
                        FailedCategories.Add(selectedCategories[i].Name);
                    }
                }
            }

            return categories;
        }

        private Category GetCategory(long id)
        {
            // This id resolves through the first element type of that category in the document, so
            // it is null when the document holds no such type.
            if (id == -2000123)
            {
                FilteredElementCollector collector = new(Document);

                LogicalAndFilter filter = new([
                    new ElementCategoryFilter((BuiltInCategory)id),
                        new ElementClassFilter(typeof(ElementType))]);

                Element ele = collector.WherePasses(filter).FirstOrDefault();
                return ele is null ? null : ele.Category;
            }

            return Categories.get_Item((BuiltInCategory)id);
        }

        /// <summary>
        /// Swaps -2000952 for -2000123 and sets found, only while found is false. For example,
        /// (-2000952, false) gives -2000123 and sets found to true, while (-2000952, true) is
        /// returned unchanged.
        /// </summary>
        internal static long RemapCategoryId(long id, ref bool found)
        {
            if (!found && id == -2000952)
            {
                id = -2000123;
                found = true;
            }

            return id;
        }
    }
}
