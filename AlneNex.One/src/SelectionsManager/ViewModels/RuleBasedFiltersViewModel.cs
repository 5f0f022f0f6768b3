/*
 * Presents the model's parameter filter elements as a list of selection items for a WPF view.
 * Initialize loads the filters, sorts them by text and appends a trailing entry from
 * SelectionHandler; later additions go in front of that last item. Filters announced through the
 * event aggregator are added there as well, and DeleteSelection removes items on request.
 * SyncWithDocument adds missing filters, retitles renamed ones and drops items whose element is no
 * longer valid. PassSelection hands a picked item on to the filter window. Initialize must run
 * before any other method, since they all read _doc or _uidoc.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using SelectionsManager.ViewModels.Base;
using SelectionsManager.ViewModels.Interfaces;
using Support;

namespace SelectionsManager.ViewModels
{
    public class RuleBasedFiltersViewModel : ViewModelBase
    {
        private ObservableCollection<ISelectionItem> _items;
        /// <summary>
        /// Builds a new, always-enabled command on every read of the property.
        /// </summary>
        public CommandBase TopButtonCommand => new CommandBase(() => ExecuteTopButtonCommand(), p => true);

        public ObservableCollection<ISelectionItem> Items
        {
            get { return _items; }
            // Raising the change lets the view rebind when the whole collection is replaced, as
            // Initialize and OnDocumentChanged do.
            set
            {
                _items = value;
                OnPropertyChanged();
            }
        }

        private bool _isButtonVisible;

        public bool IsButtonVisible
        {
            get { return _isButtonVisible; }
            set
            {
                _isButtonVisible = value;
                OnPropertyChanged();
            }
        }

        private Document _doc;
        private UIDocument _uidoc;

        public RuleBasedFiltersViewModel()
        {
            
        }

        internal void Initialize(UIDocument uIDocument)
        {
            _doc = uIDocument.Document;
            _uidoc = uIDocument;
            // Filters named "Walls" and "Doors" become items ordered Doors, then Walls.
            this.Items = _doc.GetCollector<ParameterFilterElement>().Cast<ParameterFilterElement>()
                .Select(ParameterFilterElementHandler)
                .OrderBy(a => a.Text)
                .ToObservableCollection<ISelectionItem>();
            // Added after the sort so that this entry stays last.
            Items.Add(SelectionHandler.GetSelectionToRuleBasedFiltersViewModel());
            RuleBasedFiltersItemViewModel.ClearDeleteRequested();
            RuleBasedFiltersItemViewModel.DeleteRequested+= DeleteSelection;
            // Subscribed last because the handler reads _uidoc, which is set above.
            SubscribeNewRules();
        }
        internal void SubscribeNewRules()
        {
            EventAggregator.Instance.Subscribe<ParameterFilterElement>(
                this,
                item => OnReceieving(item),
                Context.NewRuleFilterCreated);
        }

        private void OnReceieving(ParameterFilterElement item)
        {
            if(item is null)
                return;
            // Takes off the trailing entry and appends a fresh one after the new filter, so it
            // stays at the end. The list must be non-empty, as Initialize ensures.
            this.Items.RemoveAt(this.Items.Count()-1);
            this.Items.Add(_uidoc.CreatFilterSelection(item));
            this.Items.Add(SelectionHandler.GetSelectionToRuleBasedFiltersViewModel());
        }

        private void ExecuteTopButtonCommand()
        {
          
        }

        /// <summary>
        /// Hands the picked row on to the filter window: a filter row under its element id (the
        /// Rule Filters tab finds its row by that id), the new-selection row under its index, for
        /// the Selections tab. With the window closed, the next window applies it when it opens.
        /// </summary>
        public void PassSelection(ISelectionItem item)
        {
            if (item is FilterSelection filter)
                AlneNex.One.OneFilter.PendingSelection.Pass((int)filter.ParameterFilterElement.Id.Value, Context.FilterPassedFromSelectionsManager);
            else if (item != null)
                AlneNex.One.OneFilter.PendingSelection.Pass(Items.IndexOf(item), Context.SelectionPassedFromSelectionsManager);
        }

        public void DeleteSelection(ISelectionItem item)
        {
            if(item == null)
                return;
            if(Items is null)
                return;
            // Leaves the list unchanged when the item is not in it.
            var result = Items.Remove(item);
        }
        private RuleBasedFiltersItemViewModel ParameterFilterElementHandler(ParameterFilterElement element)
        {
            return _uidoc.CreatFilterSelection(element);
        }

        internal void OnDocumentChanged(object sender, EventArgs e)
        {
            var Filters = _doc.GetCollector<ParameterFilterElement>().Cast<ParameterFilterElement>();
            // When the counts differ, the list is rebuilt sorted by text, with the trailing entry
            // appended last.
            if (Filters.Count() + 1 != Items.Count())
            {
                this.Items = Filters.Select(r => _uidoc.CreatFilterSelection(r)).OrderBy(a => a.Text).ToObservableCollection<ISelectionItem>();
                Items.Add(SelectionHandler.GetSelectionToRuleBasedFiltersViewModel());
            }
            else
            {
                // With equal counts, the rebuild is skipped only if every item is a new-selection
                // entry; a list holding only the trailing entry with no filters also returns here.
                if (Items.All(r => r.SelectionTypeName == SelectionType.NewSelection.ToString()))
                    return;
                this.Items = Filters.Select(r=>_uidoc.CreatFilterSelection(r)).OrderBy(a => a.Text).ToObservableCollection<ISelectionItem>();
                Items.Add(SelectionHandler.GetSelectionToRuleBasedFiltersViewModel());
                
            }
           
        }
        internal void SyncWithDocument()
        {
            if(Items == null) { return; }
            var Filters = _doc.GetCollector<ParameterFilterElement>().Cast<ParameterFilterElement>();
            foreach (var item in Filters)
            {
                // A filter with no FilterSelection of the same Id is inserted before the last
                // item, keeping the trailing entry at the end.
                if(!(Items.Any((r)=>r is FilterSelection && (r as FilterSelection).ParameterFilterElement.IsValidObject && (r as FilterSelection).ParameterFilterElement.Id  == item.Id)))
                {
;                    Items.Insert(Items.Count - 1, _uidoc.CreatFilterSelection(item));
                }
                else
                {
                    var selectedFilterSelection = Items.FirstOrDefault((r)=>r is FilterSelection && (r as FilterSelection).ParameterFilterElement.IsValidObject && (r as FilterSelection).ParameterFilterElement.Id == item.Id);
                    // The title is refreshed only when the element's current name differs from the
                    // stored title string.
                    if(selectedFilterSelection != null && !((selectedFilterSelection as FilterSelection).FilterSelectionTitleString == item.Name))
                    {
                        (selectedFilterSelection as FilterSelection).RaiseFilterSelectionTitleString(item.Name);
                    }
                   
                }
                
            }
            // A copy is iterated so that items can be removed inside the loop.
            foreach (var item in Items.ToList())
            {
                var filterElement = (item as FilterSelection)?.ParameterFilterElement;
                // Non-filter items, including the trailing entry, and still-valid elements are
                // kept; items whose element reports IsValidObject false, as after deletion from
                // the model, are removed.
                if (filterElement is null || filterElement.IsValidObject)
                    continue;
                bool s = Items.Remove(item);
            }
        }
    }
}
