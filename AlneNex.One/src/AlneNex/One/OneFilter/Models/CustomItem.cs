/*
 * Holds one node of a checkable tree of categories, families and types, each with its own Revit
 * type element, child nodes and a name-keyed map of parameter info. Callers build the tree, then
 * use GetFilteredItems and GetElementIds to narrow a node's enabled children by the per-node
 * Filter flags for active view or selection, and return their element ids. Static helpers flatten
 * a subtree to its type leaves, copy node lists, and gather either every parameter or only those
 * shared by all family-and-type groups. CheckParamValue tests a stored parameter against a user's
 * text under a chosen condition, and Reset walks the tree to switch IsEnabled on every node.
 */
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.Enums;
using Support;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace AlneNex.One.OneFilter.Models
{
    public class CustomItem : INotifyPropertyChanged
    {
        #region Fields

        private string name;
        private string displayName;
        private bool isChecked;
        private string uniqueId;
        private string familyName;
        private string familyAndTypeName;
        private string categoryName;
        private bool isFamily;
        private bool isInPlaceFamily;
        private bool isCate;
        private bool isType;
        private bool hasInstance;
        private bool expanded;
        private bool isEnabled;
        private string categoryType;
        private int instanceCount;
        /// <summary>
        /// Starts as a fresh Filter with both flags false, so a new node fails the active-view and
        /// selection tests until those flags are set.
        /// </summary>
        private Filter activeFilter = new Filter();
        private Element typeElement;
        private CustomItem parentItem;
        private List<CustomItem> children;
        /// <summary>
        /// Maps a parameter name to every ParameterInfo stored under that name; HasParameter and
        /// CheckParamValue both look entries up by ParameterInfo.Name.
        /// </summary>
        private Dictionary<string, List<ParameterInfo>> parameterInfoCollection;
        private bool isFiltered;
        private bool isViewFiltered;
        private bool isSelectionFiltered;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// A new node starts checked, enabled, expanded and marked as having instances, with an
        /// empty child list and parameter map.
        /// </summary>
        public CustomItem()
        {
            Children = new List<CustomItem>();
            ParameterInfoCollection = new Dictionary<string, List<ParameterInfo>>();
            IsChecked = true;
            IsEnabled = true;
            isExpanded = true;
            HasInstance = true;
        }

        /// <summary>
        /// The child tree is copied recursively, but ActiveFilter, TypeElement and
        /// ParameterInfoCollection are assigned by reference, so changing a flag on the copy's
        /// ActiveFilter also changes it on the source. ParentItem, HasInstance and the expansion
        /// flag are not assigned here and keep their C# defaults of null and false.
        /// </summary>
        public CustomItem(CustomItem customItem)
        {
            UniqueId = customItem.UniqueId;
            Name = customItem.Name;
            DisplayName = customItem.DisplayName;
            FamilyName = customItem.FamilyName;
            FamilyAndTypeName = customItem.FamilyAndTypeName;
            CategoryName = customItem.CategoryName;
            IsFamily = customItem.IsFamily;
            IsInPlaceFamily = customItem.IsInPlaceFamily;
            IsCate = customItem.IsCate;
            IsType = customItem.IsType;
            IsEnabled = customItem.IsEnabled;
            CategoryType = customItem.CategoryType;
            InstanceCount = customItem.InstanceCount;
            ActiveFilter = customItem.ActiveFilter;
            IsFiltered = customItem.IsFiltered;
            IsChecked = customItem.IsChecked;
            TypeElement = customItem.TypeElement;
            IsViewFiltered = customItem.IsViewFiltered;
            IsSelectionFiltered = customItem.IsSelectionFiltered;
            // A new list is created before the loop so the copy never shares the source's Children
            // list.
            Children = new List<CustomItem>();
            foreach (var child in customItem.Children)
            {
                this.Children.Add(new CustomItem(child));
            }
            ParameterInfoCollection = customItem.ParameterInfoCollection;
        }

        #endregion Constructors

        #region Properties

        public string UniqueId
        {
            get => uniqueId;
            set => uniqueId = value;
        }

        public string Name
        {
            get => name;
            // Setting Name also overwrites DisplayName, so a different DisplayName must be set
            // after Name.
            set
            {
                name = value;
                DisplayName = name;
            }
        }

        public string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                // The change is raised under "TreeDisplayName", the same name IsChecked uses, so a
                // binding on that name refreshes when either the display name or the check state
                // changes.
                OnPropertyChanged("TreeDisplayName");
            }
        }


        public string FamilyName
        {
            get => familyName;
            set { familyName = value; }
        }


        public string FamilyAndTypeName
        {
            get => familyAndTypeName;
            set { familyAndTypeName = value; }
        }

        public string CategoryName
        {
            get => categoryName;
            set { categoryName = value; }
        }

        public bool IsFamily
        {
            get => isFamily;
            set { isFamily = value; }
        }

        public bool IsInPlaceFamily
        {
            get => isInPlaceFamily;
            set { isInPlaceFamily = value; }
        }

        public bool IsCate
        {
            get => isCate;
            set { isCate = value; }
        }

        public bool IsType
        {
            get => isType;
            set { isType = value; }
        }

        public bool HasInstance
        {
            get => hasInstance;
            set { hasInstance = value; }
        }

        public bool isExpanded
        {
            get => expanded;
            set { expanded = value; }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set { isEnabled = value; }
        }

        public string CategoryType
        {
            get => categoryType;
            set { categoryType = value; }
        }

        public int InstanceCount
        {
            get => instanceCount;
            set
            {
                instanceCount = value;
            }
        }

        /// <summary>
        /// اطلاعات فیلتر فعال درخت
        /// </summary>
        public Filter ActiveFilter
        {
            get => activeFilter;
            set { activeFilter = value; }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                OnPropertyChanged("TreeDisplayName");
            }
        }


        public Element TypeElement
        {
            get => typeElement;
            set { typeElement = value; }
        }


        public CustomItem ParentItem
        {
            get => parentItem;
            set { parentItem = value; }
        }
        

        public List<CustomItem> Children
        {
            get => children;
            set { children = value; }
        }

        public Dictionary<string, List<ParameterInfo>> ParameterInfoCollection
        {
            get => parameterInfoCollection;
            set { parameterInfoCollection = value; }
        }

        /// <summary>
        /// پرچمی که نشان می دهد این آیتم را یک فیلتر می رسانیم
        /// </summary>
        public bool IsFiltered
        {
            get => isFiltered;
            set { isFiltered = value; }
        }

        public bool IsViewFiltered
        {
            get => isViewFiltered;
            set { isViewFiltered = value; }
        }

        public bool IsSelectionFiltered
        {
            get => isSelectionFiltered;
            set { isSelectionFiltered = value; }
        }
        #endregion Properties

        #region Events

        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Subscribing and unsubscribing use a lock-free loop: read the current delegate, build the
        /// combined or reduced one, and let CompareExchange install it only if the field still
        /// holds what was read; otherwise retry with the value it returned, so concurrent
        /// subscribers are never lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler assumed;

                do
                {
                    assumed = handler;
                    var desired = System.Delegate.Combine(assumed, value) as PropertyChangedEventHandler;
                    handler = Interlocked.CompareExchange(ref propertyChanged, desired, assumed);

                } while ((object)handler != (object)assumed);
            }

            remove
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler assumed;

                do
                {
                    assumed = handler;
                    var desired = System.Delegate.Remove(assumed, value) as PropertyChangedEventHandler;
                    handler = Interlocked.CompareExchange(ref propertyChanged, desired, assumed);

                } while ((object)handler != (object)assumed);
            }
        }

        protected void OnPropertyChanged(string name = "")
        {
            // The handler is copied to a local first, so a concurrent unsubscribe between the null
            // check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion Events

        #region Public Methods


        /// <summary>
        /// گرفتن تمام موارد فیلتر شده
        /// </summary>
        public List<CustomItem> GetFilteredItems(bool isActiveView, bool isSelection)
        {
            // Works on this node's Children, not on the node itself. For example, three children
            // where one is disabled and one has IsInActiveView false give a single result when
            // isActiveView is true.
            List<CustomItem> results = Children.Where(a => a.IsEnabled).ToList();
            // The active view takes precedence: when both arguments are true, only IsInActiveView
            // is tested and the selection flag is ignored.
            if (isActiveView)
            {
                results = results.Where(a => a.ActiveFilter.IsInActiveView).ToList();
            }
            else if (isSelection)
            {
                results = results.Where(a => a.ActiveFilter.IsSelectedInView).ToList();
            }
            // In the Revit API IsValidObject is false for an element that has been deleted, so
            // children whose type element no longer exists in the document are dropped.
            results = results.Where(a => a.TypeElement.IsValidObject).ToList();
            return results;
        }

        /// <summary>
        /// Uses the same precedence as GetFilteredItems; with both arguments false it always
        /// returns true.
        /// </summary>
        public bool IsPassFilter(bool isActiveView, bool isSelection)
        {
            bool result = true;
            if (isActiveView)
            {
                result = result && ActiveFilter.IsInActiveView;
            }
            else if (isSelection)
            {
                result = result && ActiveFilter.IsSelectedInView;
            }
            return result; 
        }

        /// <summary>
        /// گرفتن تمام ایدی های فیت شده
        /// </summary>
        public List<ElementId> GetElementIds(bool isActiveView, bool isSelection)
        {
            List<ElementId> instances = new List<ElementId>();
            var items = GetFilteredItems(isActiveView, isSelection);
            // One id per surviving child, taken from its TypeElement, in Children order.
            instances.AddRange(items.Select(a => a.TypeElement.Id));
            return instances;
        }

        /// <summary>
        /// ریست کردن تمام مقادیر آیتم و فرزندان
        /// </summary>
        public void ResetAll(bool setStatus = true)
        {
            // Only this node's IsFiltered is cleared, while Reset sets IsEnabled on the whole
            // subtree.
            this.IsFiltered = false;
            this.Reset(setStatus);
        }

        public void Reset(bool setStatus)
        {
            IsEnabled = setStatus;
            this.Children.ForEach(a => a.Reset(setStatus));
        }

        public bool HasParameter(ParameterInfo parameterInfo)
        {
            // The name key is checked first, then the list under it is searched with Contains, so
            // the match also depends on how ParameterInfo defines equality.
            if (ParameterInfoCollection.ContainsKey(parameterInfo.Name))
            {
                return ParameterInfoCollection[parameterInfo.Name].Contains(parameterInfo);
            }
            return false;
        }

        /// <summary>
        /// بررسی می کنیم که پارامتر مورد نظر مقدار نظر را دارد یا خیر؟
        /// </summary>
        public bool CheckParamValue(ParameterInfo pInfo, ParamValueFilters pValueFilter, string txtValue)
        {
            // Precondition: the dictionary indexer throws KeyNotFoundException when nothing is
            // stored under pInfo.Name, so callers should confirm the key first, for instance with
            // HasParameter. Only the name of pInfo is used; its other values play no part.
            foreach (ParameterInfo parameterInfo in ParameterInfoCollection[pInfo.Name])
            {
                // The first entry that can be evaluated decides the result. A YesOrNo entry tested
                // with a condition other than Equals or DoesNotEqual leaves the switch, and the
                // loop moves to the next entry; if no entry decides, the method returns false.
                if (parameterInfo.FilterType == FilterTypes.YesOrNo)
                {
                    switch (pValueFilter)
                    {
                        case ParamValueFilters.Equals:
                            // C# string == is an ordinal, case-sensitive comparison, so the text
                            // must match the stored value exactly.
                            return parameterInfo.Value == txtValue;
                        case ParamValueFilters.DoesNotEqual:
                            return parameterInfo.Value != txtValue;
                        default:
                            break;
                    }
                }
                else if (parameterInfo.FilterType == FilterTypes.StringFilter)
                {
                    return parameterInfo.CompareValue($"{txtValue}", pValueFilter);
                }
                else if (parameterInfo.FilterType == FilterTypes.StringAsNumber)
                {
                    return parameterInfo.CompareNumberAsSting($"{txtValue}", pValueFilter);
                }
                else
                {
                    try
                    {
                        double val;
                        // Parsing uses the invariant culture with NumberStyles.Any, so "2.5" gives
                        // 2.5 whatever the user's locale; text that does not parse skips this
                        // entry instead of being compared.
                        bool ret = double.TryParse(txtValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val);
                        if (!ret)
                        {
                            continue;
                        }

                        return parameterInfo.CompareValue(val, pValueFilter);
                    }
                    catch (System.Exception ex)
                    {
                        // The exception is logged and the loop goes on to the next entry instead
                        // of returning.
                        Log.Exception(ex);
                    }
                }

            }
            return false;
        }
        #endregion Public Methods


        #region Private Methods



        #region Static
        /// <summary>
        /// بدست آوردن پارامترها
        /// </summary>
        /// <param name="items">آیتم های تولید شده ریشه</param>
        /// <param name="pType">نوع آیتمی که پارامتر مورد استفاده قرار می گرد</param>
        internal static List<ParameterInfo> CollectParameters(List<CustomItem> items, ParameterFilterTypes pType)
        {
            // Duplicates are removed only at the end, so the same parameter can be gathered from
            // many items before it is reduced to one entry.
            List<ParameterInfo> parameterresults = new List<ParameterInfo>();

            // Instance mode reads the given items' own maps, Type mode reads only their direct
            // children, and Both does both in that order.
            if (pType == ParameterFilterTypes.Instance || pType == ParameterFilterTypes.Both)
            {
                foreach (CustomItem item in items)
                {
                    foreach (var dic in item.ParameterInfoCollection.Values)
                    {
                        // assign data to click list from dictionary.
                        parameterresults.AddRange(dic);
                    }
                }
            }

            //get all type parameter
            if (pType == ParameterFilterTypes.Type || pType == ParameterFilterTypes.Both)
            {
                List<CustomItem> flatItems = items.SelectMany(a => a.Children).ToList();
                foreach (CustomItem item in flatItems)
                {
                    foreach (var dic in item.ParameterInfoCollection.Values)
                    {
                        // assign data to click list from dictionary.
                        parameterresults.AddRange(dic);
                    }
                }
            }
            // Distinct keeps the first entry of each key, so with Both an instance-level entry
            // wins over a type-level one with the same key. For example, "Width" found on an item
            // and on its child yields one "Width", the item's; the list is then sorted by name.
            parameterresults = parameterresults.Distinct(new ParameterInfoKeyComparer()).ToList().OrderBy(a => a.Name).ToList();

            return parameterresults;
        }

        internal static List<ParameterInfo> CollectCommonParameters(List<CustomItem> items)
        {
            //get parameters for each kind or group of selected elements
            var key_value = items.GroupBy(a => a.FamilyAndTypeName).ToDictionary(a => a.Key, a => a.ToList());

            List<ParameterInfo> parameterresults = new List<ParameterInfo>();
            List<List<ParameterInfo>> parameters_bag = new();

            foreach (var item in key_value)
            {
                List<ParameterInfo> parametersInfo = new List<ParameterInfo>();
                // get parameter of items
                foreach (var CustomItem in item.Value)
                {
                    foreach (var parameters in CustomItem.ParameterInfoCollection.Values)
                    {
                        // assign data to click list from dictionary.
                        parametersInfo.AddRange(parameters);
                    }
                }
                // Direct children's parameters go into the same bag, so each bag mixes the group's
                // own parameters with those of its children.
                List<CustomItem> flatItems = item.Value.SelectMany(a => a.Children).ToList();
                foreach (CustomItem CustomItem in flatItems)
                {
                    foreach (var parameters in CustomItem.ParameterInfoCollection.Values)
                    {
                        // assign data to click list from dictionary.
                        parametersInfo.AddRange(parameters);
                    }
                }
                parameters_bag.Add(parametersInfo);
            }

            // An empty input produces no bags, and the result is an empty list.
            if (parameters_bag.Count > 0)
            {
                List<ParameterInfo> first = parameters_bag.ElementAt(0);
                List<List<ParameterInfo>> except_list = parameters_bag.Skip(1).ToList();

                // if parameters selected more than one element
                if (except_list.Count > 0)
                {
                    foreach (var pInfo in first)
                    {
                        // Keeps only parameters of the first bag that appear in every other bag,
                        // using List.Contains. For example, bags [Width, Height], [Height, Mark]
                        // and [Height] leave only Height.
                        bool ifAll = except_list.All(a => a.Contains(pInfo));
                        if (ifAll)
                        {
                            parameterresults.Add(pInfo);
                        }
                    }
                }
                else
                {
                    parameterresults.AddRange(first);
                }
            }

            // The full comparer removes repeats that came from several members of the first group;
            // the result is ordered by ParameterType descending, then by Name.
            parameterresults = parameterresults.Distinct(new ParameterInfoFullComparer()).ToList().OrderByDescending(a => a.ParameterFilterType).ThenBy(a => a.Name).ToList();

            return parameterresults;
        }

        /// <summary>
        /// تولید آیتم های مشترک بر اساس آیلیمنت های کک کردانل
        /// </summary>
        internal static List<CustomItem> CollectLeafItems(CustomItem prt, List<CustomItem> items, bool includeAllChildren = false)
        {
            // All recursive calls append to this one list, and the list returned is the same list
            // that was passed in.
            if (items == null)
            {
                items = new List<CustomItem>();
            }


            List<CustomItem> children = prt.Children;
            // A type node is its own leaf, and a family node adds all its direct children without
            // checking IsType; any other node is searched. For example, a category holding family
            // F with types T1 and T2, then type T3 directly, gives [T1, T2, T3].
            if (prt.IsType)
            {
                items.Add(prt);
                return items;
            }
            else if (prt.IsFamily)
            {
                items.AddRange(prt.Children);
                return items;
            }
            else if (children != null)
            {
                foreach (var child in children)
                {
                    if (child.IsType)
                    {
                        items.Add(child);
                        continue;
                    }
                    // The return value is not needed, because the recursive call has already added
                    // to the shared list.
                    var result = CollectLeafItems(child, items, includeAllChildren);
                }
            }


            return items;
        }


        /// <summary>
        /// Each item is copied through the copy constructor, which gives a new child tree, while
        /// ActiveFilter, TypeElement and the parameter map stay shared with the originals.
        /// </summary>
        internal static List<CustomItem> ResolveAll(List<CustomItem> items)
        {
            List<CustomItem> lstNewSelected = new List<CustomItem>();
            foreach (var item in items)
            {
                lstNewSelected.Add(new CustomItem(item));
            }
            return lstNewSelected;
        }
        #endregion Static

        #endregion Private Methods

        #region Members the tabs call (written from their callers)

        private int elementsCount;
        private int actualInstance;

        /// <summary>The row's tick, as the Rules &amp; Sets tab names it.</summary>
        public bool IsSelected { get => IsChecked; set => IsChecked = value; }

        /// <summary>Id of the category a category node stands for (the progress window hangs the tree under it).</summary>
        public ElementId Id { get; set; }

        public string ParentName => CategoryName;

        public string ElementCategory => CategoryName;

        public string TypeName => Name;

        public bool IsInActiveView => ActiveFilter.IsInActiveView;

        /// <summary>The instances under a type node.</summary>
        public List<CustomItem> SuperItems => Children;

        /// <summary>Shown by the Rules &amp; Sets tab's filter; set false by its rules.</summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>Set by the Filter tab's parameter rule; a new node counts as matched.</summary>
        public bool IsMatched { get; set; } = true;

        public bool IsIncluded { get; set; } = true;

        public int ElementsCount
        {
            get => elementsCount;
            set { elementsCount = value; OnPropertyChanged(nameof(ElementsCount)); }
        }

        public int ActualInstance => actualInstance;

        /// <summary>Shows how many of the node's instances are in scope.</summary>
        public void ShowSuperItemNotification(int count)
        {
            actualInstance = count;
            OnPropertyChanged(nameof(ActualInstance));
        }

        public List<ElementId> Instances(bool isActiveView, bool isSelection) => GetElementIds(isActiveView, isSelection);

        public List<CustomItem> GetChildItems(bool isActiveView, bool isSelection) => GetFilteredItems(isActiveView, isSelection);

        /// <summary>Every node beneath this one, depth first.</summary>
        public List<CustomItem> GetAllChildren() => Children.SelectMany(c => new[] { c }.Concat(c.GetAllChildren())).ToList();

        public bool CheckParameterName(ParameterInfo parameterInfo) => ParameterInfoCollection.ContainsKey(parameterInfo.Name);

        public bool ParsFilterValues(ParameterInfo parameterInfo, ParamValueFilters pValueFilter, string txtValue) => CheckParamValue(parameterInfo, pValueFilter, txtValue);

        public bool ExistsIn(OneFilter.Models.Enums.ViewSelectionMode mode) =>
            IsPassFilter(mode == OneFilter.Models.Enums.ViewSelectionMode.ActiveView, mode == OneFilter.Models.Enums.ViewSelectionMode.CurrentSelection);

        /// <summary>Ticks (or clears) the row.</summary>
        public void Highlight(bool on) => IsChecked = on;

        #endregion
    }

    /// <summary>
    /// Holds the per-node flags that GetFilteredItems and IsPassFilter read; both start false.
    /// </summary>
    public class Filter
    {
        #region Fields

        private bool isInActiveView;
        private bool isSelectedInView;

        #endregion Fields

        #region Constructors

        public Filter() { }

        #endregion Constructors

        #region Properties

        public bool IsInActiveView
        {
            get => isInActiveView;
            set { isInActiveView = value; }
        }

        public bool IsSelectedInView
        {
            get => isSelectedInView;
            set { isSelectedInView = value; }
        }

        #endregion Properties
    }
}
