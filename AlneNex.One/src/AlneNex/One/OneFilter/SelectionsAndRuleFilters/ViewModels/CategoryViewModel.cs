/*
 * Groups Revit elements under one category entry, counting how many times each element was added,
 * and tells the rest of the tool when the entry is checked or unchecked. The counts live in a
 * dictionary keyed through ElementComparer. The constructors seed that dictionary, and Add and
 * Remove keep it in step as selections change. The Elements setter notifies bindings, while the
 * other properties are plain storage. Check and uncheck calls from the UI arrive with an index
 * that picks which message goes out through the shared EventAggregator.
 */
using Autodesk.Revit.DB;

using AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models;
using AlneNex.One.Revit.Comparers;

using System.Collections.Generic;

using static AlneNex.One.OneFilter.CommonLibrary.Messaging.Context;

using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels
{
    public class CategoryViewModel : ViewModelBase
    {
        private bool _isSelected;
        /// <summary>
        /// Maps each element to how many times it was added; an element never sits here with a
        /// count of zero, because Remove drops it at that point.
        /// </summary>
        private Dictionary<Element, int> _elements;
        private IEnumerable<ElementsCollection> _collections;
        private List<string> _StdBlockType;
        private string _categoryName;
        private long _categoryId;
        private bool _FilterPassed;

        public CategoryViewModel(long categoryId)
        {
            _categoryId = categoryId;
            _FilterPassed = true;
            // ElementComparer decides which Element objects count as the same key, so counts merge
            // by that comparison.
            _elements = new Dictionary<Element, int>(new ElementComparer());
            IsEnabled = true;
        }

        public CategoryViewModel(string name, IEnumerable<Element> elements)
        {
            // Groups built from a name and an element list get no category id, so -1 marks them.
            _categoryId = -1;
            _categoryName = name;
            _FilterPassed = true;
            _elements = new Dictionary<Element, int>(new ElementComparer());
            // Repeats in the input are counted, not dropped: the sequence a, a, b gives a→2 and
            // b→1.
            foreach (var element in elements)
            {
                if (_elements.ContainsKey(element))
                {
                    _elements[element] += 1;
                }
                else
                {
                    _elements.Add(element, 1);
                }
            }
            IsEnabled = true;
            CategoryType = new List<string> { "7" };
        }

        #region Public Members
        public Dictionary<Element, int> Elements
        {
            get { return _elements; }
            set
            {
                _elements = value;
                OnPropertyChanged(() => Elements);
            }
        }
        /// <summary>
        /// Unlike Elements and IsSelected, this setter and the plain setters after it raise no
        /// change notification.
        /// </summary>
        public IEnumerable<ElementsCollection> Collections
        {
            get { return _collections; }
            set
            {
                _collections = value;
            }
        }

        public List<string> CategoryType
        {
            get { return _StdBlockType; }
            set
            {
                _StdBlockType = value;
            }
        }
        public string Name
        {
            get { return _categoryName; }
            set
            {
                _categoryName = value;
            }
        }
        public long CategoryId
        {
            get { return _categoryId; }
            set
            {
                _categoryId = value;
            }
        }
        /// <summary>
        /// The category id under the name the selection lists read it by.
        /// </summary>
        public long Id => CategoryId;

        /// <summary>
        /// The entry's check, under the name the filter lists read and set it by.
        /// </summary>
        public bool Checked
        {
            get => IsSelected;
            set => IsSelected = value;
        }

        /// <summary>
        /// Whether the entry passed the lists' last category search; entries start shown.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The elements the entry holds.
        /// </summary>
        public IEnumerable<Element> ContainingElements => _elements.Keys;

        /// <summary>
        /// The entry's collections, under the name the rule filters read them by.
        /// </summary>
        public IEnumerable<ElementsCollection> ElementsCollections => Collections;

        /// <summary>
        /// The discipline tags of the entry, which the discipline filter matches.
        /// </summary>
        public List<string> GetDisciplines() => CategoryType ?? new List<string>();

        /// <summary>
        /// Takes the given collections out of the entry's collections.
        /// </summary>
        public void RemoveCollections(IEnumerable<ElementsCollection> collections)
        {
            if (_collections != null) _collections = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Except(_collections, collections));
        }

        /// <summary>
        /// Whether the entry can be checked; entries start enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        ///  Flag used for determining if an element is included
        /// </summary>
        public bool FilterPassed
        {
            get { return _FilterPassed; }
            set
            {
                _FilterPassed = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the element's count by one, starting it at 1 when the element is new.
        /// </summary>
        public void Add(Element e)
        {
            if (_elements.ContainsKey(e))
            {
                _elements[e] = _elements[e] + 1;
            }
            else
            {
                _elements.Add(e, 1);
            }

        }

        /// <summary>
        /// Lowers the count and drops the key once it reaches zero, so an element added twice needs
        /// two calls to disappear; an element not in the map is ignored.
        /// </summary>
        public void Remove(Element e)
        {
            if (_elements.ContainsKey(e))
            {
                _elements[e] = _elements[e] - 1;
                if (_elements[e] == 0)
                {
                    bool removed = _elements.Remove(e);
                }
            }
        }

        #region Bindable Methods
        /// <summary>
        /// Index 4 publishes SelectionCategoryChecked and index 5 publishes FilterCategoryChecked,
        /// each with this entry as payload; any other index publishes nothing.
        /// </summary>
        [BindableMethod("CategorySelected")]
        public void CategorySelected(int index)
        {
            switch (index)
            {
                case 4:
                    EventAggregator.Instance.Publish(this, SelectionCategoryChecked);
                    break;
                case 5:
                    EventAggregator.Instance.Publish(this, FilterCategoryChecked);
                    break;
            }
        }
        /// <summary>
        /// Mirrors CategorySelected with the unchecked messages for the same two indexes.
        /// </summary>
        [BindableMethod("CategoryUnselected")]
        public void CategoryUnselected(int index)
        {
            switch (index)
            {
                case 4:
                    EventAggregator.Instance.Publish(this, SelectionCategoryUnchecked);
                    break;
                case 5:
                    EventAggregator.Instance.Publish(this, FilterCategoryUnhecked);
                    break;
            }
        }
        #endregion

        #endregion
    }
}
