/*
 * Two process-wide static lists of CategoryCollection, one general and one for annotation
 * categories. Each starts empty and can be replaced through its setter, so every reader sees the
 * same shared selection state.
 */
using AlneNex.One.SheetLink.Models;
using System.Collections.Generic;

namespace Support
{
    static class SelectionCache
    {
        internal static List<CategoryCollection> CatColl
        {
            get { return catColl; }
            set { catColl = value; }
        }
        static List<CategoryCollection> catColl = new List<CategoryCollection>();

        internal static List<CategoryCollection> AnnotationCatColl
        {
            get { return annotationCatColl; }
            set { annotationCatColl = value; }
        }
        static List<CategoryCollection> annotationCatColl = new List<CategoryCollection>();
    }
}
