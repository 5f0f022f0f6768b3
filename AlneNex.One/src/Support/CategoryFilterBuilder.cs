/*
 * Declares the shared state of a partial class: a category view-model list and a Revit document,
 * each assignable only during construction.
 */
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;

namespace Support
{
    internal partial class CategoryFilterBuilder
    {
        /// <summary>
        /// Readonly fixes only the reference, so items can still be added, removed or reordered.
        /// </summary>
        private readonly List<CategoryViewModel> categoryList;
        private readonly Document revitDocument;
    }
}
