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
using AlneNex.One.ReOrdering.Core.UserControls;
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
                {Resources.CalledFromFamilyEditorTooltip, FamilyOperationManager.GetIsInFamilyEditor()}
            };

            // Enum members with no case below get no entry.
            foreach (var val in Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>().ToList())
            {
                switch (val)
                {
                    case Disciplines.Architecture:
                        dic.Add(Resources.Architecture, (int)val);
                        break;
                    case Disciplines.Structure:
                        dic.Add(Resources.Structure, (int)val);
                        break;
                    case Disciplines.ElectricalNotPower:
                        dic.Add(Resources.ElectricalNotPower, (int)val);
                        break;
                    case Disciplines.ElectricalPower:
                        dic.Add(Resources.ElectricalPower, (int) val);
                        break;
                    case Disciplines.Mechanical:
                        dic.Add(Resources.Mechanical, (int)val);
                        break;
                    case Disciplines.Sanitary:
                        dic.Add(Resources.Sanitary, (int)val);
                        break;
                    case Disciplines.Cities:
                        dic.Add(Resources.Cities, (int)val);
                        break;
                }
            }

            // The predicate keeps a category when some entry value is a Disciplines flag set that
            // includes the category's discipline. The families and types navigators reach the same
            // discipline through Family.Category.
            var categoriesNavigator = new NavigatorViewModel<InstanceCategory>(Categories, dic, (element, dict) => dict.Any(d => d.Value is Disciplines disciplines && disciplines.HasFlag(element.Discipline)), true);
            categoriesNavigator.Header = Resources.Categories;
            categoriesNavigator.SearchHint = Resources.SearchCategories;
            CategoriesNavigator = categoriesNavigator;
            CategoriesNavigator.SelectionChangedHandler += OnCategorySelectionChanged;

            // Starts empty and is replaced by OnCategorySelectionChanged once categories are
            // selected.
            Families = new ObservableCollection<InstanceFamily>();

            var familiesNavigator = new NavigatorViewModel<InstanceFamily>(Families, dic, (element, d) => d.Any(v => v.Value is Disciplines disciplines && disciplines.HasFlag(element.Category.Discipline)), false);
            familiesNavigator.Header = Resources.Families;
            familiesNavigator.SearchHint = Resources.SearchFamilies;
            FamiliesNavigator = familiesNavigator;
            FamiliesNavigator.SelectionChangedHandler += OnFamilySelectionChanged;

            Types = new ObservableCollection<InstanceType>();
            var typesNavigator = new NavigatorViewModel<InstanceType>(Types, dic, (t, d) => d.Any(v => v.Value is Disciplines discipline && discipline.HasFlag(t.Family.Category.Discipline)), false);
            typesNavigator.Header = Resources.Types;
            typesNavigator.SearchHint = Resources.SearchTypes;
            TypesNavigator = typesNavigator;
            TypesNavigator.SelectionChangedHandler += OnTypeSelectionChangedAsync;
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
                    Families = FilterFamilies(f => true);
                    Types = FilterTypes(t => true);
                    break;
                case CurrentState.ActiveView:
                    Families = FilterFamilies(f => true);
                    Types = FilterTypes(e => true);
                    break;
                case CurrentState.Selection:
                    Families = FilterFamilies(f => true);
                    Types = FilterTypes(e => true);
                    break;
            }

            UpdateExpanderStates();
            // The filters return new collections, so each navigator must be handed them again to
            // show the change.
            TypesNavigator.UpdateElements(Types);
            FamiliesNavigator.UpdateElements(Families);
            TypesNavigator.UpdateElements(Types);
            OnFamilySelectionChanged();
        }

        /// <summary>
        /// Rebuilds Types from the families selected now, refreshes the types navigator, then
        /// passes the change on to the type handler.
        /// </summary>
        private void OnFamilySelectionChanged()
        {
            switch (GetCurrentState())
            {
                case CurrentState.WholeModel:
                    Types = FilterTypes(t => true);
                    break;
                case CurrentState.ActiveView:
                    Types = FilterTypes(t => true);
                    break;
                case CurrentState.Selection:
                    Types = FilterTypes(t => true);
                    break;
            }

            UpdateExpanderStates();
            TypesNavigator.UpdateElements(Types);
            OnTypeSelectionChangedAsync();
        }

        private void DeselectAllTypes()
        {
            // Returns before BuildNavigators has run, while the navigator is still null.
            if (TypesNavigator is null) return;
            foreach (var instanceType in Types)
            {
                instanceType.IsSelected = false;
            }

            TypesNavigator.UpdateElements(Types);
            UpdateExpanderStates();
        }

        /// <summary>
        /// Clears every family flag in the current list, then refreshes the navigator and the
        /// expander flags.
        /// </summary>
        private void DeselectAllFamilies()
        {
            if (FamiliesNavigator is null) return;
            foreach (var instanceFamily in Families)
            {
                instanceFamily.IsSelected = false;   
            }
            FamiliesNavigator.UpdateElements(Families);
            UpdateExpanderStates();
        }

        /// <summary>
        /// Has no null guard, so it assumes BuildNavigators has already run.
        /// </summary>
        private void DeselectAllCategories()
        {
            foreach (var instanceCategory in Categories)
            {
                instanceCategory.IsSelected = false;
            }
            CategoriesNavigator.UpdateElements(Categories);
            UpdateExpanderStates();
        }

        /// <summary>
        /// Flattens the families of the selected categories that pass G into a new collection,
        /// keeping category order.
        /// </summary>
        private ObservableCollection<InstanceFamily> FilterFamilies(Func<InstanceFamily, bool> G)
        {
            return new ObservableCollection<InstanceFamily>(Categories
                .Where(c => c.IsSelected)
                .SelectMany(s => s.Families.Where(G))
                .Cast<InstanceFamily>());
        }
        /// <summary>
        /// Same flattening one level down: the types of the selected families that pass G.
        /// </summary>
        private ObservableCollection<InstanceType> FilterTypes(Func<InstanceType, bool> G)
        {
            return new ObservableCollection<InstanceType>(Families
                .Where(f => f.IsSelected)
                .SelectMany(s => s.InstanceTypes.Where(G))
                .Cast<InstanceType>());
        }
        /// <summary>
        /// If Types is null, the null-conditional gives null and the result is an empty collection.
        /// </summary>
        private ObservableCollection<Instance> FilterInstances(Func<Instance, bool> G)
        {
            return new ObservableCollection<Instance>(Types?
                .Where(it => it.IsSelected)
                .SelectMany(s => s.Instances.Where(G))
                .Cast<Instance>() ?? System.Linq.Enumerable.Empty<Instance>());
        }

        /// <summary>
        /// Sets the three IsAny flags from the current IsSelected state of each list. Every
        /// selection and deselection path calls it.
        /// </summary>
        private void UpdateExpanderStates()
        {

            if (Categories.Any(c => c.IsSelected))
                IsAnyCategorySelected = true;
            else
                IsAnyCategorySelected = false;

            if (Families.Where(f => f.IsSelected).Any())
                IsAnyFamilySelected = true;
            else
                IsAnyFamilySelected = false;

            if (Types.Where(it => it.IsSelected).Any())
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
            =>  new(OrderByIntersect);

        public CommandBase OrderManuallyCommand 
            =>  new(OrderManually);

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
            extraingIdRequest.Elements = list;
            extraingIdRequest.Document = ActiveDocument;
            extraingIdRequest.operationTag = "ReOrdering_AutoOrder";
            extraingIdRequest.PropertyData = GetPropertyData();
            extraingIdRequest.TaskFinished += OnAutoOrderFinished;
            extraingIdRequest.FallbackTaskFinished += OnOrderingFallback;
            extraingIdRequest.PendingAction += RunSelectionAsync;
            // The request is stored with the handler first and the external event is raised after
            // it, so the handler finds the request when the host runs it.
            ExternalEvents.RequestHandlerEventHandler.Raise(extraingIdRequest);
            var request = ExternalEvents.RequestHandlerEvent.Raise();
        }

        private void OrderByVertices()
        {
            // Instance states are turned off for the whole operation. Both the early return and
            // the end of the method turn them back on, and since every catch swallows its
            // exception, the last line runs on those paths as well.
            SetInstanceStates(false);

            try
            {
                // Lets the user pick detail lines. Cancelling the pick in Revit throws
                // OperationCanceledException, which is caught below and ends the command quietly.
                var nativelinesIds = ReferenceSelectors.GetElementsIds<DetailLine>();
                IEnumerable<Line> lines =
                    nativelinesIds.ToList().Select(l => (AppStates.Revit.Document.GetElement(l).Location as LocationCurve)?.Curve).Cast<Line>();


                // Goes on only when there is an active document and it is open in the family
                // editor; otherwise it returns at once.
                if (ActiveDocument is null || !FamilyOperationManager.GetIsInFamilyEditor(ActiveDocument))
                {
                    SetInstanceStates(true);
                    return;
                }

                var geometryLines = GeometryHelper.ConvertToGeometryLines(lines.Select(l => l.Convert()));
                // Builds one polygon per selected instance, holding the points where the picked
                // lines cross its vertices.
                var list = FabricationFilters.GetElementsPolygons(SelectedInstances, IntersectionType.Vertex, lines.ToList());

                CheckPolygonValidity(geometryLines, list);
                // Drops polygons that no line touched, then sorts by the numeric prefix and,
                // within a prefix, by the X of the first intersection point. For example, (prefix
                // 1, X 5), (1, 3) and (2, 0) come out as (1, 3), (1, 5), (2, 0).
                var ordered = list
                    .Where(p => p.OrderedIntersectionPoints.Any())
                    .OrderBy(p => (int)p.Instance.Prefix)
                    .ThenBy(p => p.OrderedIntersectionPoints.First().X);
                // OrderedInstances keeps this order, and the request below sends the same list.
                OrderedInstances = new ObservableCollection<Instance>(ordered.Select(FindInstanceForPolygon));

                // Same request pattern as AutoOrder, with a vertex tag and RefreshAsync as the
                // pending action.
                ApplyOrderingValueEvent extraingIdRequest = new ApplyOrderingValueEvent();
                extraingIdRequest.Document = ActiveDocument;
                extraingIdRequest.Elements = OrderedInstances.ToList();
                extraingIdRequest.operationTag = "ReOrdering_VertexOrder";
                extraingIdRequest.PropertyData = GetPropertyData();
                extraingIdRequest.TaskFinished += OnVertexOrderFinished;
                extraingIdRequest.FallbackTaskFinished += OnOrderingFallback;
                extraingIdRequest.PendingAction += RefreshAsync;
                ExternalEvents.RequestHandlerEventHandler.Raise(extraingIdRequest);
                var request = ExternalEvents.RequestHandlerEvent.Raise();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            catch (AlneNex.One.GeometryLibrary.ClosedShapeException exception)
            {
                // The geometry exceptions below are handled the same way: each shows its message
                // through AlertService.
                bool retry = AlertService.ShowNoSelectionMessage(exception.Message);
            }
            catch (AlneNex.One.GeometryLibrary.NullStartPointException exception)
            {
                bool retry = AlertService.ShowNoSelectionMessage(exception.Message);
            }
            catch (AlneNex.One.GeometryLibrary.UnconnectedShapeException exception)
            {
                bool retry = AlertService.ShowNoSelectionMessage(exception.Message);
            }

            SetInstanceStates(true);
        }

        #endregion
    }
}
