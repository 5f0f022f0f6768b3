/*
 * Builds the category, family and type navigators for a building model and keeps them in step: a
 * change in one list rebuilds the lists below it from the IsSelected flags of the list above, then
 * refreshes the matching navigator and the expander flags. The ordering commands collect the
 * selected instances, put them in order either with a comparer or by where picked detail lines
 * cross their polygons, and pack them into an ApplyOrderingValueEvent request. The request is
 * raised through ExternalEvents, so the host handler writes the change and later calls back
 * through TaskFinished, FallbackTaskFinished and PendingAction. SetInstanceStates brackets the
 * line-driven ordering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.GeometryLibrary;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core.Properties;
using AlneNex.One.ReOrdering.Core.UserControls;
using AlneNex.One.Revit;
using AlneNex.One.ReOrdering.Core.Utils;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;
using Support;
using Line = Autodesk.Revit.DB.Line;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase
    {
        #region Methods
        /// <summary>
        /// Builds the category, family and type navigators
        /// </summary>
        private void BuildNavigators()
        {
            // All three navigators share this one dictionary. The first entry maps the
            // family-editor tooltip to a bool, and the discipline entries that follow map a label
            // to the integer value of the enum member. Dictionary.Add throws if two labels resolve
            // to the same text.
            var dic = new Dictionary<string, object>
            {
                {Resources.CalledFromFamilyEditorTooltip, AppState.ActiveUIDocument?.Document?.IsFamilyDocument ?? false}
            };

            // Enum members with no case below get no entry.
            foreach (var val in Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>().ToList())
            {
                switch (val)
                {
                    case Disciplines.Architecture:
                        dic.Add(LangDictRO.Architecture, (int)val);
                        break;
                    case Disciplines.Structure:
                        dic.Add(LangDictRO.Structure, (int)val);
                        break;
                    case Disciplines.Electrical:
                        dic.Add(LangDictRO.Electrical, (int)val);
                        break;
                    case Disciplines.General:
                        dic.Add(LangDictRO.General, (int) val);
                        break;
                    case Disciplines.Mechanical:
                        dic.Add(LangDictRO.Mechanical, (int)val);
                        break;
                    case Disciplines.Piping:
                        dic.Add(LangDictRO.Piping, (int)val);
                        break;
                    case Disciplines.Infrastructure:
                        dic.Add(LangDictRO.Infrastructure, (int)val);
                        break;
                }
            }

            // The predicate keeps a category when some entry value is a discipline whose flags
            // include the category's discipline. The families and types navigators reach the same
            // discipline through Family.Category.
            var categoriesNavigator = new NavigatorViewModel<InstanceCategory>(FilteredInstanceCategories, dic, (element, dict) => dict.Any(d => d.Value is int disciplines && ((Disciplines)disciplines).HasFlag(element.Discipline)), true);
            categoriesNavigator.ContentName = LangDictRO.Categories;
            categoriesNavigator.HideUnCheckedName = LangDictRO.HideUnCheckedCat;
            CategoryNavigatorViewModel = categoriesNavigator;
            CategoryNavigatorViewModel.OnSelectionChanged += OnCategorySelectionChanged;

            // Starts empty and is replaced by OnCategorySelectionChanged once categories are
            // selected.
            InstanceFamilies = new ObservableCollection<InstanceFamily>();

            var familiesNavigator = new NavigatorViewModel<InstanceFamily>(InstanceFamilies, dic, (element, d) => d.Any(v => v.Value is int disciplines && ((Disciplines)disciplines).HasFlag(element.Category.Discipline)), false);
            familiesNavigator.ContentName = LangDictRO.Families;
            familiesNavigator.HideUnCheckedName = LangDictRO.HideUnCheckedFam;
            FamilyNavigatorViewModel = familiesNavigator;
            FamilyNavigatorViewModel.OnSelectionChanged += OnFamilySelectionChanged;

            InstanceTypes = new ObservableCollection<InstanceType>();
            var typesNavigator = new NavigatorViewModel<InstanceType>(InstanceTypes, dic, (t, d) => d.Any(v => v.Value is int discipline && ((Disciplines)discipline).HasFlag(t.Family.Category.Discipline)), false);
            typesNavigator.ContentName = LangDictRO.Types;
            typesNavigator.HideUnCheckedName = LangDictRO.HideUnCheckedTypes;
            TypeNavigatorViewModel = typesNavigator;
            TypeNavigatorViewModel.OnSelectionChanged += OnTypeSelectionChangedAsync;
        }

        // ReSharper disable once InconsistentNaming
        public string CategoriesExpanderLabel
        {
            set
            {
                // Raises no change notification when the value is the same.
                if (Equals(categoriesExpanderLabel, value)) return;
                categoriesExpanderLabel = value;
                this.OnPropertyChanged(() => CategoriesExpanderLabel, nameof(CategoriesExpanderLabel));
            }
            get => categoriesExpanderLabel;
        }

        // ReSharper disable once InconsistentNaming
        public string FamiliesExpanderLabel
        {
            set
            {
                // Raises no change notification when the value is the same.
                if (Equals(applyToViewsLabel, value)) return;
                applyToViewsLabel = value;
                this.OnPropertyChanged(() => FamiliesExpanderLabel, nameof(FamiliesExpanderLabel));
            }
            get => applyToViewsLabel;
        }

        // ReSharper disable once InconsistentNaming
        public string TypesExpanderLabel
        {
            set
            {
                // Raises no change notification when the value is the same.
                if (Equals(applyColorsLabel, value)) return;
                applyColorsLabel = value;
                this.OnPropertyChanged(() => TypesExpanderLabel, nameof(TypesExpanderLabel));
            }
            get => applyColorsLabel;
        }

        /// <summary>
        /// Runs when the category selection changes and starts a cascade: families, then types,
        /// then OnFamilySelectionChanged, which in turn calls OnTypeSelectionChangedAsync. Every
        /// state passes a keep-all predicate, so the result depends only on the IsSelected flags.
        /// Families must be rebuilt before FilterTypes runs, because FilterTypes reads Families.
        /// For example, with category A selected (families f1, f2) and category B unselected (f3),
        /// Families becomes f1, f2.
        /// </summary>
        private void OnCategorySelectionChanged()
        {
            switch (GetCurrentState())
            {
                case CurrentState.WholeModel:
                    InstanceFamilies = FilterFamilies(f => true);
                    InstanceTypes = FilterTypes(t => true);
                    break;
                case CurrentState.ActiveView:
                    InstanceFamilies = FilterFamilies(f => true);
                    InstanceTypes = FilterTypes(e => true);
                    break;
                case CurrentState.Selection:
                    InstanceFamilies = FilterFamilies(f => true);
                    InstanceTypes = FilterTypes(e => true);
                    break;
            }

            UpdateExpanderStates();
            // The filters return new collections, so each navigator must be handed them again to
            // show the change.
            TypeNavigatorViewModel.Items = (InstanceTypes);
            FamilyNavigatorViewModel.Items = (InstanceFamilies);
            TypeNavigatorViewModel.Items = (InstanceTypes);
            OnFamilySelectionChanged();
        }

        /// <summary>
        /// Rebuilds InstanceTypes from the families selected now, refreshes the types navigator, then
        /// passes the change on to the type handler.
        /// </summary>
        private void OnFamilySelectionChanged()
        {
            switch (GetCurrentState())
            {
                case CurrentState.WholeModel:
                    InstanceTypes = FilterTypes(t => true);
                    break;
                case CurrentState.ActiveView:
                    InstanceTypes = FilterTypes(t => true);
                    break;
                case CurrentState.Selection:
                    InstanceTypes = FilterTypes(t => true);
                    break;
            }

            UpdateExpanderStates();
            TypeNavigatorViewModel.Items = (InstanceTypes);
            OnTypeSelectionChangedAsync();
        }

        private void DeselectAllTypes()
        {
            // Returns before BuildNavigators has run, while the navigator is still null.
            if (TypeNavigatorViewModel is null) return;
            foreach (var instanceType in InstanceTypes)
            {
                instanceType.IsChecked = false;
            }

            TypeNavigatorViewModel.Items = (InstanceTypes);
            UpdateExpanderStates();
        }

        /// <summary>
        /// Clears every family flag in the current list, then refreshes the navigator and the
        /// expander flags.
        /// </summary>
        private void DeselectAllFamilies()
        {
            if (FamilyNavigatorViewModel is null) return;
            foreach (var instanceFamily in InstanceFamilies)
            {
                instanceFamily.IsChecked = false;   
            }
            FamilyNavigatorViewModel.Items = (InstanceFamilies);
            UpdateExpanderStates();
        }

        /// <summary>
        /// Has no null guard, so it assumes BuildNavigators has already run.
        /// </summary>
        private void DeselectAllCategories()
        {
            foreach (var instanceCategory in FilteredInstanceCategories)
            {
                instanceCategory.IsChecked = false;
            }
            CategoryNavigatorViewModel.Items = (FilteredInstanceCategories);
            UpdateExpanderStates();
        }

        /// <summary>
        /// Flattens the families of the selected categories that pass predicate into a new collection,
        /// keeping category order.
        /// </summary>
        private ObservableCollection<InstanceFamily> FilterFamilies(Func<InstanceFamily, bool> predicate)
        {
            return new ObservableCollection<InstanceFamily>(FilteredInstanceCategories
                .Where(c => c.IsChecked)
                .SelectMany(s => s.Families.Where(predicate))
                .Cast<InstanceFamily>());
        }
        /// <summary>
        /// Same flattening one level down: the types of the selected families that pass predicate.
        /// </summary>
        private ObservableCollection<InstanceType> FilterTypes(Func<InstanceType, bool> predicate)
        {
            return new ObservableCollection<InstanceType>(InstanceFamilies
                .Where(f => f.IsChecked)
                .SelectMany(s => s.InstanceTypes.Where(predicate))
                .Cast<InstanceType>());
        }
        /// <summary>
        /// If InstanceTypes is null, the null-conditional gives null and the result is an empty collection.
        /// </summary>
        private ObservableCollection<Instance> FilterInstances(Func<Instance, bool> G)
        {
            return new ObservableCollection<Instance>(InstanceTypes?
                .Where(it => it.IsChecked)
                .SelectMany(s => s.Instances.Where(G))
                .Cast<Instance>() ?? System.Linq.Enumerable.Empty<Instance>());
        }

        /// <summary>
        /// Sets the three IsAny flags from the current IsSelected state of each list. Every
        /// selection and deselection path calls it.
        /// </summary>
        private void UpdateExpanderStates()
        {

            if (FilteredInstanceCategories.Any(c => c.IsChecked))
                IsAnyCategorySelected = true;
            else
                IsAnyCategorySelected = false;

            if (InstanceFamilies.Where(f => f.IsChecked).Any())
                IsAnyFamilySelected = true;
            else
                IsAnyFamilySelected = false;

            if (InstanceTypes.Where(it => it.IsChecked).Any())
                IsAnyTypeSelected = true;
            else
                IsAnyTypeSelected = false;
        }
        #endregion

        #region Commands 

        /// <summary>
        /// Each read of a command property builds a new CommandBase around the handler.
        /// </summary>
        public CommandBase OrderByVerticesCommand
        =>  new(OrderByVertices);

        public CommandBase OrderByIntersectCommand
            =>  new(CrossingOrder);

        public CommandBase OrderManuallyCommand 
            =>  new(OrderFeatures);

        public CommandBase ClosestOrderCommand
            =>  new(OrderByClosest);

        public CommandBase AutoOrderCommand 
            =>  new(AutoOrder);


        #endregion

        #region HandlerMethods
        private void OrderByClosest()
        {
            
        }
        private void AutoOrder()
        {
            // Works on a copy, so the sort leaves SelectedInstances unchanged.
            var list = SelectedInstances.ToList();
            list.Sort(new ColorableComparer2());
            // The request carries the ordered elements, the document, an operation tag and the
            // property data. The host handler applies the values and then reports back through
            // TaskFinished, FallbackTaskFinished and PendingAction, the last of these being
            // RunSelectionAsync here.
            ApplyOrderingValueEvent extraingIdRequest = new ApplyOrderingValueEvent();
            extraingIdRequest.Instances = list;
            extraingIdRequest.Window = Window;
            extraingIdRequest.TransactionName = "ReOrdering_AutoOrder";
            extraingIdRequest.Numbering = CreateSequenceNumbering();
            extraingIdRequest.TaskFinished += OnTaskFinished;
            extraingIdRequest.FallbackTaskFinished += OnFallbackTaskFinished;
            extraingIdRequest.ApplyFinished += OnApplyFinished;
            // The request is stored with the handler first and the external event is raised after
            // it, so the handler finds the request when the host runs it.
            RevitController.Instance.ExternalEventManager.AddRequest(extraingIdRequest);
            var request = RevitController.Instance.ExternalEvent.Raise();
        }

        private void OrderByVertices()
        {
            // Instance states are turned off for the whole operation. Both the early return and
            // the end of the method turn them back on, and since every catch swallows its
            // exception, the last line runs on those paths as well.
            IsEnabled = false;

            try
            {
                // Lets the user pick detail lines. Cancelling the pick in Revit throws
                // OperationCanceledException, which is caught below and ends the command quietly.
                var nativelinesIds = ReferenceSelectors.GetElementsIds<DetailLine>();
                IEnumerable<Line> lines =
                    nativelinesIds.ToList().Select(l => (AppState.ActiveUIDocument.Document.GetElement(l).Location as LocationCurve)?.Curve).Cast<Line>();


                // Goes on only when there is an active project document; in the family editor or
                // without a document it returns at once.
                if (ActiveDocument is null || ActiveDocument.IsFamilyDocument)
                {
                    IsEnabled = true;
                    return;
                }

                var geometryLines = lines.Select(ToGeometryLine).GetOrderedOpenConnectedLines().ToList();
                // Builds one polygon per selected instance, holding the points where the picked
                // lines cross its vertices.
                var list = FabricationFilters.FilterByPolygon(SelectedInstances, IntersectionType.Vertex, geometryLines).ToList();

                CheckPolygonValidity(geometryLines, list);
                // Drops polygons that no line touched, then sorts by the line segment that reaches
                // them and, within a segment, by how far along it they are reached. For example,
                // (segment 1, 0.5), (1, 0.3) and (2, 0) come out as (1, 0.3), (1, 0.5), (2, 0).
                var ordered = list
                    .Where(p => p.IsIntersect)
                    .OrderBy(p => p.IntersectIndex)
                    .ThenBy(p => p.Parameter);
                // OrderedInstances keeps this order, and the request below sends the same list.
                OrderedInstances = new ObservableCollection<Instance>(ordered.Select(FindMatchingInstance));

                // Same request pattern as AutoOrder, with a vertex tag and RefreshAsync as the
                // pending action.
                ApplyOrderingValueEvent extraingIdRequest = new ApplyOrderingValueEvent();
                extraingIdRequest.Window = Window;
                extraingIdRequest.Instances = OrderedInstances.ToList();
                extraingIdRequest.TransactionName = "ReOrdering_VertexOrder";
                extraingIdRequest.Numbering = CreateSequenceNumbering();
                extraingIdRequest.TaskFinished += OnTaskFinished;
                extraingIdRequest.FallbackTaskFinished += OnFallbackTaskFinished;
                extraingIdRequest.ApplyFinished += OnApplyFinished;
                RevitController.Instance.ExternalEventManager.AddRequest(extraingIdRequest);
                var request = RevitController.Instance.ExternalEvent.Raise();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            catch (AlneNex.One.GeometryLibrary.ClosedShapeException exception)
            {
                // The geometry exceptions below are handled the same way: each shows its message
                // through AlertService.
                bool retry = ShowMessage.Show(exception.ErrorMessage, Window);
            }
            catch (AlneNex.One.GeometryLibrary.NullStartPointException exception)
            {
                bool retry = ShowMessage.Show(exception.ErrorMessage, Window);
            }
            catch (AlneNex.One.GeometryLibrary.UnconnectedShapeException exception)
            {
                bool retry = ShowMessage.Show(exception.ErrorMessage, Window);
            }

            IsEnabled = true;
        }

        #endregion
    }
}
