/*
 * Keeps the list of parameters found on the elements of the currently selected categories. It
 * exposes that list as a sorted, filtered view, and publishes the parameter the user picks.
 * Category messages received through the event aggregator, and subscribed in the constructor,
 * change the category set. Each change calls Get, which runs a modal progress window to collect
 * parameters and then rebuilds the list and view. The filter keeps items whose storage type is in
 * SelectedParameterTypes and whose name contains SearchText. Changing either criterion takes
 * effect only when RefreshParams re-runs the filter.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Context = AlneNex.One.OneFilter.CommonLibrary.Messaging.Context;
using EventAggregator = Support.EventAggregator;
using StorageType = Autodesk.Revit.DB.StorageType;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class ParameterNavigatorViewModel : ViewModelBase
    {
        #region Public Properties

        private ObservableCollection<ParameterViewModel> parameters;

        private ICollectionView parametersCollection;

        /// <summary>
        /// Get and ElementOptionChanged replace this collection, while OnListCleared empties it in
        /// place.
        /// </summary>
        public ObservableCollection<ParameterViewModel> Parameters
        {
            get
            {
                return this.parameters;
            }

            set
            {
                this.parameters = value;
                OnPropertyChanged(() => Parameters);
            }
        }
        /// <summary>
        /// In Get the view wraps a sorted query over Parameters, not the collection itself. Because
        /// OrderBy is deferred, a Refresh re-reads and re-sorts the current contents of Parameters.
        /// </summary>
        public ICollectionView ParametersCollection
        {
            get
            {
                return this.parametersCollection;
            }

            set
            {
                this.parametersCollection = value;
                OnPropertyChanged(() => ParametersCollection);
            }
        }

        private ParameterViewModel selectedParameter;

        public ParameterViewModel SelectedParameter
        {
            get
            {
                return this.selectedParameter;
            }

            set
            {
                selectedParameter = value;
                OnPropertyChanged(() => SelectedParameter);
            }
        }

        private readonly ParameterViewModelComparer comparer;

        private ObservableCollection<ICategoryViewModel> selectedCategories;
        /// <summary>
        /// The setter raises no change notification. The handlers below write the field directly.
        /// </summary>
        public ObservableCollection<ICategoryViewModel> SelectedCategories
        {
            get
            {
                return selectedCategories;
            }

            set
            {
                selectedCategories = value;
            }
        }

        private string searchText;

        public string SearchText
        {
            get
            {
                return this.searchText;
            }

            set
            {
                this.searchText = value;
                OnPropertyChanged(() => SearchText);
            }
        }


        #region Private Methods

        private void Get()
        {
            // Elements of every selected category are gathered into one list. An element reached
            // through two categories appears twice.
            List<Autodesk.Revit.DB.Element> getValuesFrom = this.selectedCategories.OfType<CategoryViewModel>().SelectMany(a => a.Elements).ToList();
            var wnd = new CollectingParametersProgressWindow();
            wnd.Elements = getValuesFrom;
            wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Blocks until the progress window closes. Its Parameters list is read afterwards
            // without checking the dialog result.
            var res = wnd.ShowDialog();

            // Captured before the list is replaced, so the same parameter can be reselected from
            // the new instances.
            ParameterViewModel tempSelectedParameter = SelectedParameter;

            Parameters = new ObservableCollection<ParameterViewModel>(wnd.ParameterViewModel);
            ParametersCollection = CollectionViewSource.GetDefaultView(Parameters.OrderBy(c => c.Name));

            // Each rebuild produces a new view, so the filter has to be attached again every time.
            this.ParametersCollection.Filter += FilteringPredicate;

            if (tempSelectedParameter != null)
            {
                // The comparer decides whether the parameter still exists. The lookup by Name then
                // selects the new list's instance. If the parameter is not found,
                // SelectedParameter is left as it was.
                if (this.Parameters.Contains(tempSelectedParameter, comparer))
                {
                    this.SelectedParameter = this.Parameters.FirstOrDefault(a => a.Name == tempSelectedParameter.Name);
                }
            }
        }

        /// <summary>
        /// clears the categories and parameters when the element option changes
        /// </summary>
        /// <param name="o"></param>
        public void ElementOptionChanged(object o)
        {
            // Clears the categories and the list without calling Get, so no progress window
            // appears. The view over the empty collection still gets the filter.
            this.selectedCategories = new ObservableCollection<ICategoryViewModel>();
            this.Parameters = new ObservableCollection<ParameterViewModel>();
            ParametersCollection = CollectionViewSource.GetDefaultView(Parameters);
            ParametersCollection.Filter += FilteringPredicate;
        }


        /// <summary>
        /// select parameter
        /// </summary>
        [BindableMethod("ParameterSelected")]
        public void ParameterSelected()
        {
            // Publishes with no context. If nothing is selected, null is published.
            EventAggregator.Instance.Publish(SelectedParameter);
        }

        public void SetSelectedParameter(object obj)
        {
            // Cleared first, so a non-string argument or an unknown name leaves nothing selected.
            // For example, a name absent from Parameters ends with SelectedParameter set to null.
            SelectedParameter = null;

            string parameterName = obj as string;

            if (parameterName != null)
            {
                ParameterViewModel Param = Parameters.FirstOrDefault(a => a.Name == parameterName);
                if (Param != null)
                {
                    SelectedParameter = Param;
                }
            }
        }

        private void OnAllCatsChecked(object G)
        {
            // Starts from an empty category set, so Get collects from zero elements and the list
            // ends up empty.
            this.selectedCategories = new ObservableCollection<ICategoryViewModel>();
            Get();
        }

        private void OnAllCatsSelected(ObservableCollection<ICategoryViewModel> G)
        {
            // Copies the incoming categories, so later adds and removes here do not alter the
            // sender's collection.
            this.selectedCategories = new ObservableCollection<ICategoryViewModel>(G);
            Get();
        }

        private void OnListCleared(object obj)
        {
            // Empties the list in place and refreshes the view. Because the view re-reads
            // Parameters, the displayed list also empties.
            ICollection<ParameterViewModel> parameters = Parameters;
            if (parameters != null) parameters.Clear();
            ParametersCollection?.Refresh();
        }

        private void SetParameterTypes()
        {
            // Keys are localised display labels. Values are the string "All" or the integer value
            // of a StorageType, and the filter compares values as strings. Two identical labels
            // would make Add throw.
            var types = new Dictionary<string, object>();

            types.Add(Resources.GetString("Param_All"), "All");

            // Storage types not listed, such as None, get no entry, so parameters of those types
            // are always filtered out.
            foreach (var item in Enum.GetValues(typeof(StorageType)).Cast<StorageType>().ToList())
            {
                switch (item)
                {
                    case StorageType.Integer:
                        types.Add(Resources.GetString("Param_Int"), (int)item);
                        break;
                    case StorageType.Double:
                        types.Add(Resources.GetString("Param_Double"), (int)item);
                        break;
                    case StorageType.String:
                        types.Add(Resources.GetString("Param_Text"), (int)item);
                        break;
                    case StorageType.ElementId:
                        types.Add(Resources.GetString("Param_Element"), (int)item);
                        break;
                    default:
                        break;
                }
            }

            this.ParameterTypes = types;
            // Copied so that SelectedParameterTypes can be narrowed without changing
            // ParameterTypes. Initially every type is allowed.
            Dictionary<string, object> selectedTypes = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> keyValuePair in this.ParameterTypes)
                selectedTypes.Add(keyValuePair.Key, keyValuePair.Value);
            this.SelectedParameterTypes = selectedTypes;
        }

        [BindableMethod("RefreshParams")]
        public void RefreshParams()
        {
            // Needed after SearchText or SelectedParameterTypes changes, because their setters do
            // not re-run the filter.
            if (ParametersCollection != null)
                ParametersCollection.Refresh();
        }

        private void OnCategoryChecked(CategoryViewModel G)
        {
            // Adding a category that is already selected keeps both copies. Removing it later
            // drops only one.
            this.selectedCategories.Add(G);
            Get();

        }

        private void OnCategoryUnChecked(CategoryViewModel G)
        {
            this.selectedCategories.Remove(G);
            Get();

        }

        /// <summary>
        /// filters the parameters
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool FilteringPredicate(object item)
        {
            ParameterViewModel param = item as ParameterViewModel;
            // Items that are not ParameterViewModel objects are hidden.
            if(param == null) return false;  
            // The allowed set is rebuilt for each item. The "All" entry never matches, because
            // ParamType always turns into a number string.
            List<string> allowedNames = this.SelectedParameterTypes.Values.ToList().Select(a=>a.ToString()).ToList();

            bool result = allowedNames.Contains(param.ParamType.ToString());
            if (result)
            {
                if (!string.IsNullOrEmpty(this.SearchText))
                {
                    // The name test is a case-sensitive ordinal substring match. For example,
                    // "Mark" matches "Comments Mark" but not "mark".
                    result = param.Name.Contains(this.SearchText);
                }
            }

            return result;
        }

        public void Reset(object o)
        {
            // Restores an empty search and all storage types but does not refresh the view.
            // RefreshParams must run for the change to show.
            this.SearchText = "";
            SetParameterTypes();
        }



        #endregion Private Methods

        #endregion Public Properties

        private Dictionary<string, object> parameterTypes;

        private Dictionary<string, object> selectedParameterTypes;


        public ParameterNavigatorViewModel()
        {
            // Starts empty, so OnCategoryChecked can add to it before any all-categories message
            // arrives.
            this.selectedCategories = new ObservableCollection<ICategoryViewModel>();

            EventAggregator.Instance.Subscribe<CategoryViewModel>(this, OnCategoryChecked, Context.VisualizeCategoryChecked);
            EventAggregator.Instance.Subscribe<CategoryViewModel>(this, OnCategoryUnChecked, Context.VisualizeCategoryUnhecked);

            EventAggregator.Instance.Subscribe<ObservableCollection<ICategoryViewModel>>(this, OnAllCatsSelected, Context.VisualizeAllCatsSelected);
            EventAggregator.Instance.Subscribe<object>(this, OnAllCatsChecked, Context.VisualizeAllCatsUnselected);
            EventAggregator.Instance.Subscribe<object>(this, ElementOptionChanged, Context.ResetCategoriesElementOptionChanged);
            EventAggregator.Instance.Subscribe<object>(this, OnListCleared, Context.EmptyCategories);
            EventAggregator.Instance.Subscribe<object>(this, OnListCleared, Context.ClearParameters);
            EventAggregator.Instance.Subscribe<object>(this, Reset, Context.ResetParamsFilter);
            EventAggregator.Instance.Subscribe<object>(this, SetSelectedParameter, Context.SetSelectedParameter);
            comparer = new ParameterViewModelComparer();
            // Runs last so that the type dictionaries exist before any filter is evaluated.
            SetParameterTypes();
        }


        public Dictionary<string, object> ParameterTypes
        {
            get
            {
                return this.parameterTypes;
            }
            set
            {
                this.parameterTypes = value;
                OnPropertyChanged(() => ParameterTypes);
            }
        }

        public Dictionary<string, object> SelectedParameterTypes
        {
            get
            {
                return this.selectedParameterTypes;
            }
            set
            {
                this.selectedParameterTypes = value;
                OnPropertyChanged(() => SelectedParameterTypes);
            }
        }
    }
}
