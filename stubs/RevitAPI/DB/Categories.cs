// Revit API stand-in (host program): the categories of a document (document.Settings.Categories).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Categories : APIObject, IEnumerable
    {
        private static readonly HashSet<BuiltInCategory> AnnotationCategories = new HashSet<BuiltInCategory>
        {
            BuiltInCategory.OST_RoomTags, BuiltInCategory.OST_KeynoteTags, BuiltInCategory.OST_TextNotes, BuiltInCategory.OST_GenericAnnotation,
            BuiltInCategory.OST_TitleBlocks, BuiltInCategory.OST_Viewports, BuiltInCategory.OST_Viewers, BuiltInCategory.OST_Grids,
            BuiltInCategory.OST_Levels, BuiltInCategory.OST_RevisionClouds, BuiltInCategory.OST_Views, BuiltInCategory.OST_Sheets,
            BuiltInCategory.OST_Schedules, BuiltInCategory.OST_VolumeOfInterest, BuiltInCategory.OST_Elev,
        };
        private static readonly HashSet<BuiltInCategory> InternalCategories = new HashSet<BuiltInCategory>
        {
            BuiltInCategory.OST_Materials, BuiltInCategory.OST_Phases,
        };

        private readonly List<Category> items = new List<Category>();
        private long nextSubcategoryId = 700000;
        private readonly Document document;

        internal Categories(Document document = null)
        {
            this.document = document;
            foreach (BuiltInCategory bic in Enum.GetValues(typeof(BuiltInCategory)))
            {
                if (bic == BuiltInCategory.INVALID) continue;
                var type = AnnotationCategories.Contains(bic) ? CategoryType.Annotation : InternalCategories.Contains(bic) ? CategoryType.Internal : CategoryType.Model;
                items.Add(new Category(new ElementId((long)bic), Category.DisplayName(bic), type) { Document = document });
            }
        }

        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Category get_Item(BuiltInCategory categoryId) => items.FirstOrDefault(c => c.Id.Value == (long)categoryId);
        public Category get_Item(string name) => items.FirstOrDefault(c => c.Name == name);
        public bool Contains(string name) => items.Any(c => c.Name == name);

        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory.SubCategories.Contains(name)) throw new Exceptions.ArgumentException("The name is already in use.");
            var sub = new Category(new ElementId(nextSubcategoryId++), name, parentCategory.CategoryType) { Parent = parentCategory, Document = document };
            parentCategory.SubCategories.Insert(name, sub);
            return sub;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
