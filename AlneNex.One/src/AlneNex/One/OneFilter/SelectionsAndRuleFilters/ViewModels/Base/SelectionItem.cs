/*
 * Base view-model for one selectable entry in the panel. It holds the entry's id, name, selected
 * elements and selection flag, and each setter raises a change notification. It also keeps static
 * state shared by every instance: a per-view cache of visible element ids, and the ids for the
 * current active view. Each construction compares the active view's id with _lastActiveViewId and
 * refills that shared state only when the two differ, and Reset clears all of it. The bound
 * Selected method sends the IsSelected flag to the virtual ItemSelected or ItemUnselected hook
 * that subclasses override.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Interfaces;
using AlneNex.One.UIBehaviours.Extensions;
using Autodesk.Revit.DB.Mechanical;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base
{
    public class SelectionItem : ViewModelBase, ISelectionItem
    {
        #region Fields

        protected long _id;
        protected string _name;
        protected ObservableCollection<Element> _selectedElements;
        protected Document _document;
        protected UIDocument _uidocument;
        protected bool _isSelected;
        protected bool _activeViewEvaluation;

        /// <summary>
        /// تخزين معرفات العناصر في العرض النشط مؤقتًا
        /// </summary>
        protected static IEnumerable<ElementId>? _activeViewElements = null;
        /// <summary>
        /// تخزين مؤقت لنتائج الاستعلام عن العناصر حسب العرض
        /// </summary>
        protected static Dictionary<ElementId, IEnumerable<ElementId>> _cachedElements = [];
        /// <summary>
        /// Active view id stored as a long; -1 is both its starting value and the value Reset puts
        /// back.
        /// </summary>
        protected static long _lastActiveViewId = -1;

        #endregion Fields

        #region .ctor

        public SelectionItem(UIDocument uidoc)
        {
            _document = uidoc.Document;
            _uidocument = uidoc;
            if (_lastActiveViewId != _document.ActiveView.Id.Value)
                DisplayItemInActiveView();
        }

        /// <summary>
        /// An empty cached entry counts as a miss, so a view that showed no elements is queried
        /// again on every call.
        /// </summary>
        private void DisplayItemInActiveView()
        {
            ElementId currentViewId = _document.ActiveView.Id;
            if (_cachedElements.ContainsKey(currentViewId) && _cachedElements[currentViewId].Any())
            {
                _activeViewElements = _cachedElements[currentViewId];
                return;
            }
            _activeViewElements = new FilteredElementCollector(_document, _document.ActiveView.Id)
                    .ToElementIds();
            // The old entry for this view has to be removed first because Dictionary.Add throws on
            // a duplicate key, which happens whenever the cached entry was empty.
            bool saved = _cachedElements.Remove(currentViewId);
            _cachedElements.Add(currentViewId, _activeViewElements);
        }

        /// <summary>
        /// Clears the shared cache and active-view ids for every instance; afterwards the
        /// active-view ids are an empty sequence rather than null.
        /// </summary>
        public static void Reset()
        {
            _cachedElements = [];
            _lastActiveViewId = -1;
            _activeViewElements = [];
        }
        #endregion .ctor

        #region Properties

        public virtual bool IsInActiveView { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public bool FilterPassed { get; set; }

        public long Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged(() => Id);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// The row's label and tooltip, and the elements it stands for once collected.
        /// </summary>
        public string Label { get => Name; set => Name = value; }

        public string Tooltip { get; set; }

        public List<Element> Elements { get; set; }

        protected string GetTooltip(ElementId id) => _document.GetElement(id)?.Name;

        protected string GetTooltip(AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo selection) => selection.Name;

        public ObservableCollection<Element> SelectedElements
        {
            get => _selectedElements;
            set
            {
                _selectedElements = value;
                OnPropertyChanged(() => SelectedElements);
            }
        }
        #endregion Properties

        #region Methods

        public virtual void ItemSelected() { }

        public virtual void ItemUnselected() { }

        public virtual void PopulateElements() { }
        #endregion Methods

        #region Commands

        [BindableMethod(nameof(Selected))]
        public void Selected()
        {
            if (IsSelected)
                ItemSelected();
            else
                ItemUnselected();
        }

        #endregion Commands
    }
}
