/*
 * Caches a document's non-type elements grouped by category, keyed both by Category and by
 * category id, and resolves category display names from the document settings or from that cache.
 * The constructor builds the cache, which later lookups rely on, and it is not recollected while
 * non-empty. Separately, IsActiveViewModifed remembers the last active view id so callers can
 * detect a view switch, and Reset forgets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter;
using ParameterFilter.Models.Categories;

namespace Support
{
    internal class ElementCollector2
    {
        private readonly Document doc;
        /// <summary>
        /// Last active view id seen by IsActiveViewModifed; -1 means none yet.
        /// </summary>
        private long elementId = -1;
        private IList<Element> elements;
        private Dictionary<Category, List<Element>> elementsByCategory;
        private Dictionary<long, List<Element>> elementsByCategoryId;

        public ElementCollector2(Document doc)
        {
            this.doc = doc;
            var categoriesInWholeModel = this.GetCategoriesInWholeModel();
        }

        /// <summary>
        /// The document the collector reads (the filter command builds its category rows from it).
        /// </summary>
        internal Document Document => doc;

        public void Reset()
        {
            this.elementId = -1L;
        }

        public Dictionary<Category, List<Element>> GetCategoriesInWholeModel()
        {
            // The cache counts as filled only when it is non-empty, so a document with no
            // categorized elements is collected again on every call. CategoryNameComparer decides
            // which Category objects share a group, and the id dictionary keys each group by its
            // key's id.
            if (elementsByCategory != null && elementsByCategory.Any<KeyValuePair<Category, List<Element>>>())
                return elementsByCategory;
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            this.elementsByCategory = collector.WhereElementIsNotElementType().Where<Element>((Func<Element, bool>) (a => a.Category != null)).GroupBy<Element, Category>((Func<Element, Category>) (a => a.Category), (IEqualityComparer<Category>) CategoryNameComparer.GetInstance()).ToDictionary<IGrouping<Category, Element>, Category, List<Element>>((Func<IGrouping<Category, Element>, Category>) (gp => gp.Key), (Func<IGrouping<Category, Element>, List<Element>>) (gp => gp.ToList<Element>()));
            elementsByCategoryId = elementsByCategory.ToDictionary((kp => kp.Key.Id.Value), (kp => kp.Value));

            return this.elementsByCategory;
        }

        public Dictionary<long, List<Element>> GetElementsByCategoryId()
        {
            if (this.elementsByCategoryId != null && this.elementsByCategoryId.Any<KeyValuePair<long, List<Element>>>())
                return elementsByCategoryId;
            Dictionary<Category, List<Element>> categoriesInWholeModel = this.GetCategoriesInWholeModel();
            return this.elementsByCategoryId;
        }

        /// <summary>
        /// Prefers the UI document's active view and falls back to the document's own if creating
        /// the UIDocument throws. It returns true and stores the id only when that id differs from
        /// the remembered one, so the first call after construction or Reset reports true and a
        /// repeat on the same view reports false.
        /// </summary>
        public bool IsActiveViewModifed()
        {
            if (!this.doc.IsValidObject)
                return false;
            View activeView = this.doc.ActiveView;
            try
            {
                activeView = new UIDocument(this.doc).ActiveView;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            if (activeView == null || activeView.Id.Value == this.elementId)
                return false;
            this.elementId = activeView.Id.Value;
            return true;
        }

        /// <summary>
        /// Fills DisplayName in place. Entries with IntId -1 are skipped and keep their name; other
        /// ids are searched in the document's categories first and the element cache second.
        /// </summary>
        public void GetCategoryName(
          List<CategoryCollection> categoryCollections)
        {
            List<Category> list = this.doc.Settings.Categories.Cast<Category>().ToList<Category>();
            foreach (CategoryCollection categoryCollection in categoryCollections)
            {
                long intId = categoryCollection.Id;
                if (intId != -1L)
                {
                    string nameFromIntId = "";
                    Category category = list.FirstOrDefault<Category>((Func<Category, bool>)(c => c.Id.Value == intId));
                    if (category != null)
                        nameFromIntId = category.Name;
                    else
                        nameFromIntId = this.GetCategoryNameById(intId);
                    categoryCollection.Name = nameFromIntId;
                }
            }
        }

        /// <summary>
        /// Uses the category title of the first cached element with this id. If that title is
        /// missing or blank, two ids get fixed English names and any other id yields an empty
        /// string.
        /// </summary>
        public string GetCategoryNameById(long categoryId)
        {
            string str = "";
            Element element = null;
            if (this.elementsByCategoryId.ContainsKey(categoryId))
                element = this.elementsByCategoryId[categoryId].First<Element>();
            if (element != null)
                str = element.Category.Name;
            if (string.IsNullOrWhiteSpace(str))
            {
                if (categoryId == -2008090L)
                    str = "Analytical Surfaces";
                else if (categoryId == -2000096L)
                    str = "Detail Groups";
            }
            return str;
        }
    }
}
