/*
 * Wraps a saved Revit parameter filter as a selectable item and gathers the non-type elements it
 * matches. PopulateElements turns the filter's categories and rules into one element filter. It
 * runs that filter over either the active view or the whole document, depending on the flag given
 * at construction. Checking the item first confirms the filter still exists, loads its filtered
 * elements once, then publishes through the shared EventAggregator; unchecking only publishes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;

using static AlneNex.One.OneFilter.CommonLibrary.Messaging.Context;

using System;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels
{
    public class RuleBasedFiltersItem : SelectionItem
    {
        private readonly ParameterFilterElement _filterElement;

        /// <summary>
        /// isActiveView fixes the collection scope for every later PopulateElements call; the
        /// item's id and name come from the filter.
        /// </summary>
        public RuleBasedFiltersItem(UIDocument uidoc, ParameterFilterElement filter, bool isActiveView) : base(uidoc)
        {
            _filterElement = filter;
            _activeViewEvaluation = isActiveView;
            this.Id = filter.Id.Value;
            this.Name = filter.Name;
        }
        public override bool IsInActiveView
        {
            get
            {
                // Read live from the active view's applied filters on each access, so it follows
                // filters added or removed in Revit.
                return _document.ActiveView.GetFilters().Contains(_filterElement.Id);
            }
            set
            {
                base.IsInActiveView = value;
            }
        }
        public ParameterFilterElement FilterElement
        {
            get { return _filterElement; }
        }

        public override void PopulateElements()
        {
            ICollection<Element> collectorElements;
            // Each category the filter covers becomes one category filter, OR-ed together so an
            // element of any listed category passes.
            var supersetCategoriesIds = this._filterElement.GetCategories();
            var logicalOrFilter = new LogicalOrFilter(
                supersetCategoriesIds.Select(a => new ElementCategoryFilter(a)).Cast<ElementFilter>().ToList());

            ElementFilter elementFilter = _filterElement.GetElementFilter();
            ElementFilter allCategoriesFilter;
            // A filter with no rules yields null here, leaving only the category test; otherwise
            // an element must pass both, e.g. a walls-and-doors filter with a rule keeps only
            // walls or doors that meet the rule.
            if (elementFilter == null)
                allCategoriesFilter = logicalOrFilter;
            else
                allCategoriesFilter = new LogicalAndFilter(elementFilter, logicalOrFilter);

            FilteredElementCollector collector;
            // Both branches skip element types; they differ only in limiting the collector to the
            // active view.
            if (_activeViewEvaluation)
            {
                collector = new FilteredElementCollector(_document, _document.ActiveView.Id);
                collector = collector.WherePasses(allCategoriesFilter).WhereElementIsNotElementType();
            }
            else
            {
                collector = new FilteredElementCollector(_document);
                collector = collector.WherePasses(allCategoriesFilter).WhereElementIsNotElementType();
            }
            collectorElements = collector.ToElements();
            this.Elements = collectorElements.ToList();
        }

        #region Bindable Methods
        [BindableMethod("ItemSelected")]
        public override void ItemSelected()
        {
            // A filter deleted from the model is no longer a valid object; the item then publishes
            // InvalidFilterItem with a throwaway sender and does nothing else.
            if (!_filterElement.IsValidObject)
            {
                EventAggregator.Instance.Publish(new object(), InvalidFilterItem);
                return;
            }
            // Filtered elements are loaded only on the first check and reused afterwards.
            if (Elements == null)
                this.PopulateElements();
            EventAggregator.Instance.Publish<SelectionItem>(this, FilterItemChecked);

        }

        [BindableMethod("ItemUnselected")]
        public override void ItemUnselected()
        {
            // Unchecking publishes without the validity check, so it still runs for a deleted
            // filter.
            EventAggregator.Instance.Publish<SelectionItem>(this, FilterItemUnChecked);
        }
        #endregion
    }
}
