/*
 * Runs the main window's ordering and rule logic for the add-in. CrossingOrder lets the user pick
 * detail lines and joins them into a closed shape. It then orders the instances that cross that
 * shape and queues a numbering request on Revit's external event handler, so the model is changed
 * in API context after the method returns. OrderFeatures keeps a single manual-ordering window;
 * its close callback applies pending changes and reloads. The bound properties write their backing
 * fields and call UpdateButtonStates to recompute which buttons are enabled. Rules are loaded,
 * added, edited, deleted and saved, and parameter values are read from the instance model first,
 * then the Revit element, then its type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit;
using AlneNex.One.GeometryLibrary;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using Curve = Autodesk.Revit.DB.Curve;
using DetailLine = Autodesk.Revit.DB.DetailLine;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using ElementId = Autodesk.Revit.DB.ElementId;
using Parameter = Autodesk.Revit.DB.Parameter;
using RevitLine = Autodesk.Revit.DB.Line;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// The order manually interface
        /// </summary>
        private IOrderManually manualOrderer;

        /// <summary>
        /// Backing field of Prefix.
        /// </summary>
        private string prefixText;
        /// <summary>
        /// Backing field of Suffix.
        /// </summary>
        private string filterText;
        /// <summary>
        /// Backing field of SelectedRule.
        /// </summary>
        private Rule currentRule;
        /// <summary>
        /// Backing field of IsRulesChecked.
        /// </summary>
        private bool isApplying;
        /// <summary>
        /// Backing field of IsRemoveRuleEnabled.
        /// </summary>
        private bool isCancelled;
        /// <summary>
        /// Backing field of Value; UpdateButtonStates reads it directly, so it must be non-blank
        /// before the calculation and remove buttons can enable.
        /// </summary>
        private string defaultCategoryId = "1";
        /// <summary>
        /// Backing field of Multiplier; UpdateButtonStates also reads it directly.
        /// </summary>
        private string defaultFamilyId = "1";
        /// <summary>
        /// Backing field of Rules.
        /// </summary>
        private ObservableCollection<Rule> rules = new ObservableCollection<Rule>();


        private void CrossingOrder()
        {
            // The window stays disabled for the whole pick-and-queue sequence and is enabled again
            // at the end, after success or after any caught exception; the early return enables it
            // itself.
            IsEnabled = false;
            try
            {
                // Picking is interactive, and cancelling it raises Revit's
                // OperationCanceledException, which the first catch swallows without a message.
                List<ElementId> detailLineIds = ReferenceSelectors.SelectElementIds<DetailLine>();

                // This query is deferred: boundary curves are fetched and cast only when
                // enumerated below, so a curve that is not a straight line fails the cast there
                // and reaches the general catch.
                var detailLines = detailLineIds.Select(GetElementBoundaryCurve).Cast<RevitLine>();

                // If the main window was closed while the user was picking, stop before any
                // geometry work.
                if (Window == null || !Window.IsLoaded)
                {
                    IsEnabled = true;
                    return;
                }

                var lineList = detailLines.Select(ToGeometryLine).GetOrderedOpenConnectedLines();

                // Keeps instances the picked path crosses, and sorts them by the path segment
                // that first crosses them, then by how far along that segment it does.
                var orderedElements = FabricationFilters.FilterByPolygon(Instances, IntersectionType.Crossing,
                        lineList.ToList())
                    .Where(p => p.IsIntersect)
                    .OrderBy(p => p.IntersectIndex)
                    .ThenBy(p => p.Parameter)
                    .ToList();

                // Needs more than two results, so a list of exactly two is left as sorted. If the
                // first two have Left values closer than 0.00001, the one with the smaller Top
                // goes first; for example, Lefts 10.000001 and 10.000004 differ by 0.000003, so
                // Top 2 is placed before Top 7.
                if (orderedElements.Count() > 2)
                {
                    var firstItled = orderedElements[0];
                    var secondItled = orderedElements[1];

                    if (AreAlmostEqual(firstItled.Left, secondItled.Left, 5))
                    {
                        var item =
                            firstItled.Top < secondItled.Top ?
                            firstItled : secondItled;

                        var removed = orderedElements.Remove(item);

                        orderedElements.Insert(0, item);/*pull to begin of list*/
                    }
                }

                // Same check on the last two entries: the one with the smaller Top is removed and
                // appended, so it ends up last. With Tops 7 and 2, the Top 2 entry becomes the
                // final item.
                if (orderedElements.Count() > 2)
                {
                    var lastButitled = orderedElements[orderedElements.Count() - 1];
                    var lastItled = orderedElements[orderedElements.Count() - 2];

                    if (AreAlmostEqual(lastButitled.Left, lastItled.Left, 5))
                    {
                        var item =
                            lastButitled.Top < lastItled.Top ?
                            lastButitled : lastItled;

                        var removed = orderedElements.Remove(item);

                        orderedElements.Insert(orderedElements.Count(), item);/*pull to end of list*/
                    }
                }

                // Ordered polygons are mapped back to instances, and the event receives its own
                // copy of this list.
                OrderedInstances = orderedElements.Select(FindMatchingInstance).ToList();

                var applyArgs = new ApplyOrderingValueEvent();
                applyArgs.Window = Window;
                applyArgs.Instances = OrderedInstances.ToList();
                applyArgs.TransactionName = "ReOrdering_CrossingOrder";
                // Numbering captures the current parameter, value, prefix and suffix now, so later
                // edits in the window do not affect the queued request.
                applyArgs.Numbering = CreateSequenceNumbering();

                var TaskArg = applyArgs;

                // Handlers are attached before the event is raised, so they are in place when the
                // handler runs the request.
                TaskArg.ApplyFinished += OnApplyFinished;
                TaskArg.TaskFinished += OnTaskFinished;
                TaskArg.FallbackTaskFinished += OnFallbackTaskFinished;

                // Model changes must run in Revit API context, so the request is queued and the
                // external event raised; numbering happens after this method returns.
                RevitController.Instance.ExternalEventManager.AddRequest(TaskArg);

                var request = RevitController.Instance.ExternalEvent.Raise();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            catch (ClosedShapeException e)
            {
                // Shape errors show the detail message of their error instance, while any other
                // exception shows its own Message.
                var result = ShowMessage.Show(e.ErrorMessage, Window);
            }
            catch (NullStartPointException e)
            {
                var result = ShowMessage.Show(e.ErrorMessage, Window);
            }
            catch (UnconnectedShapeException e)
            {
                var result = ShowMessage.Show(e.ErrorMessage, Window);
            }
            catch (Exception e)
            {
                var result = ShowMessage.Show(e.Message, Window);
            }
            IsEnabled = true;
        }

        /// <summary>
        /// Tolerance is 10 to the power of minus decimalPlaces, and the comparison is strict; with
        /// 5 places a difference of exactly 0.00001 counts as not equal.
        /// </summary>
        public bool AreAlmostEqual(double a, double b, int decimalPlaces)
        {
            var tolerance = Math.Pow(10, -decimalPlaces);

            return Math.Abs(a - b) < tolerance;
        }

        #region Commands Methods

        /// <summary>
        /// Only one manual window exists at a time: the first call resolves it from the container,
        /// wires Closed, fills its view model and shows it, and later calls only activate it. The
        /// main window is minimized either way.
        /// </summary>
        private void OrderFeatures()
        {
            if (manualOrderer is null)
            {
                manualOrderer = ContainerHolder.Container.GetService<IOrderManually>(false);

                manualOrderer.Closed += OnManualOrderChanged;

                var _OrderManuallyViewModel = new OrderManuallyViewModel();

                _OrderManuallyViewModel.Multiplier = Multiplier;
                _OrderManuallyViewModel.Prefix = Prefix;
                _OrderManuallyViewModel.Value = Value;
                _OrderManuallyViewModel.Suffix = Suffix;
                _OrderManuallyViewModel.Instances = Instances;
                _OrderManuallyViewModel.IsRulesChecked = IsRulesChecked;
                _OrderManuallyViewModel.SelectedRule = SelectedRule;
                _OrderManuallyViewModel.OnClose = OnOrderManuallyWindowClose;

                // In rule mode the preview comes from the selected rule applied to the start
                // value; otherwise it is prefix, start value and suffix joined.
                if (IsRulesChecked)
                {
                    _OrderManuallyViewModel.TotalValue = SelectedRule.BuildValueText(Value, null);
                }
                else
                {
                    _OrderManuallyViewModel.TotalValue = string.Concat(Prefix, Value, Suffix);
                }

                manualOrderer.SetViewModel(_OrderManuallyViewModel);

                manualOrderer.Show();

                Window.WindowState = WindowState.Minimized;
                return;
            }

            var result = manualOrderer.Activate();

            Window.WindowState = WindowState.Minimized;
        }

        private void OnOrderManuallyWindowClose()
        {
            // Publishing the abort first ends any object pick in progress before the manual window
            // closes.
            EventAggregator.Instance.Publish<Window>(Window, Context.AbortPickObject);

            manualOrderer.Close();

            try
            {
                // Pending edits are applied before reinitializing, so the reload sees them;
                // failures here are logged instead of shown.
                if (FilteredInstances?.Any(x => x.IsSelected && x.IsModified) == true) ApplyModifications();

                _ = RunInitializationAsync();
            }
            catch (Exception e_)
            {
                ReOrderingManager.Logger.LogError(e_);
            }
        }

        private void OnFallbackTaskFinished()
        {
            // Invoke runs RefreshView on the window's UI thread and blocks the caller until it
            // finishes, so this handler can be raised from any thread.
            Window.Dispatcher.Invoke(new Action(RefreshView));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stored in defaultFamilyId; there is no equality guard, so every assignment raises change
        /// notification and recomputes button states.
        /// </summary>
        public string Multiplier
        {
            get => defaultFamilyId;

            set
            {
                defaultFamilyId = value;

                OnPropertyChanged(() => Multiplier);

                UpdateButtonStates();
            }
        }

        public string Prefix
        {
            get => prefixText;
            set
            {
                prefixText = value;

                OnPropertyChanged(() => Prefix);
            }
        }

        public string Suffix
        {
            get => filterText;
            set
            {
                filterText = value;

                OnPropertyChanged(() => Suffix);
            }
        }

        /// <summary>
        /// Stored in defaultCategoryId; assigning the same value is ignored.
        /// </summary>
        public string Value
        {
            get => defaultCategoryId;
            set
            {
                if (defaultCategoryId == value) return;
                defaultCategoryId = value;

                OnPropertyChanged(() => Value);

                UpdateButtonStates();
            }
        }

        public string ParamValue
        {
            // Computed on every read from Prefix, SelectedParameter and Suffix, with no backing
            // field.
            get => GenerateOrderValue(SelectedParameter?.Name);
        }

        public bool IsRemoveRuleEnabled
        {
            get => isCancelled;

            set
            {
                if (isCancelled == value) return;

                isCancelled = value;

                OnPropertyChanged(() => IsRemoveRuleEnabled);
            }
        }

        public bool IsRulesChecked
        {
            get => isApplying;

            set
            {
                if (isApplying == value) return;

                isApplying = value;

                OnPropertyChanged(() => IsRulesChecked);

                UpdateButtonStates();
            }
        }

        public ObservableCollection<Rule> Rules
        {
            get => rules;
            set
            {
                if (ReferenceEquals(rules, value)) return;

                rules = value;

                OnPropertyChanged(() => Rules);

                // Save is enabled only for a non-empty collection whose selected rule is valid;
                // this runs only when a different collection instance is assigned.
                IsSaveButtonInRulesEnabled = Rules != null && Rules.Count > 0
                                             && SelectedRule != null && SelectedRule.IsValid;
            }
        }

        public Rule SelectedRule
        {
            get => currentRule;
            set
            {
                if (ReferenceEquals(currentRule, value)) return;

                currentRule = value;

                OnPropertyChanged(() => SelectedRule);

                UpdateButtonStates();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Blank or whitespace parts are skipped; for example, Prefix "A-", parameter "Mark" and
        /// Suffix " " give "A-Mark".
        /// </summary>
        private string GenerateOrderValue(string parameter)
        {
            var orderValueBuilder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(Prefix))
                orderValueBuilder.Append(Prefix);
            if (!string.IsNullOrWhiteSpace(parameter))
                orderValueBuilder.Append(parameter);
            if (!string.IsNullOrWhiteSpace(Suffix))
                orderValueBuilder.Append(Suffix);
            return orderValueBuilder.ToString();
        }

        internal SequenceNumbering CreateSequenceNumbering()
        {
            var numbering = SequenceNumbering.Create(Value, Multiplier, Prefix, Suffix);
            numbering.Rule = IsRulesChecked ? SelectedRule : null;
            return numbering;
        }

        /// <summary>
        /// When the panel is not open, both buttons are disabled. Otherwise both need non-blank
        /// Value and Multiplier, and removal also needs the ActiveView state. In rule mode, with
        /// CanCalculate or CanApply, the matching button depends only on the selected rule being
        /// valid, replacing the earlier result.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (!IsPanelCalled)
            {
                IsCalculationButtonInRulesEnabled = false;

                IsRemoveRuleEnabled = false;

                return;
            }

            IsCalculationButtonInRulesEnabled = !string.IsNullOrWhiteSpace(defaultCategoryId) &&
                                                !string.IsNullOrWhiteSpace(defaultFamilyId);

            IsRemoveRuleEnabled = !string.IsNullOrWhiteSpace(defaultCategoryId) &&
                                  !string.IsNullOrWhiteSpace(defaultFamilyId) &&
                                  ElementsOption == CurrentState.ActiveView;

            if (CanCalculate && IsRulesChecked)
            {
                IsCalculationButtonInRulesEnabled = SelectedRule != null && SelectedRule.IsValid;
            }

            if (CanApply && IsRulesChecked)
            {
                IsRemoveRuleEnabled = SelectedRule != null && SelectedRule.IsValid;
            }
        }

        /// <summary>
        /// Values are joined with the unit-separator control character so they stay
        /// distinguishable; null means the rule has no reset parameters, unlike an empty string
        /// from one empty value.
        /// </summary>
        private static string ConvertResetParametersToConcatString(Rule finder, Instance element)
        {
            var allowed = finder.ResetParameters;

            if (allowed == null || allowed.Count == 0) return null;

            return string.Join("\u001F", allowed.Select(resetParameter => GetParameterValue(element, resetParameter)));
        }

        private static string GetParameterValue(Instance element, string parameterName)
        {
            // Name lookup takes the first match; a missing parameter yields an empty string.
            var parameter = element?.AllParameterInfoCollection?.FirstOrDefault(p => p.Name == parameterName);

            if (parameter is null) return string.Empty;

            // RepeatValue is tried once to fill a null value before it is read again.
            if (parameter.Value is null) parameter.EvaluateParameter?.Invoke(parameter);

            return parameter.Value ?? string.Empty;
        }

        /// <summary>
        /// Fallback order is the instance-model parameter, then the Revit element's parameter, then
        /// its type's parameter. A blank value at each step counts as missing, and the result is an
        /// empty string when nothing is found.
        /// </summary>
        private static string GetParameterValue(Instance element, ResetParameter allowedResetParameter)
        {
            var parameter = element?.AllParameterInfoCollection?.FirstOrDefault(p => p.Name == allowedResetParameter.Name);

            if (parameter != null)
            {
                if (parameter.Value is null) parameter.EvaluateParameter?.Invoke(parameter);

                if (!string.IsNullOrWhiteSpace(parameter.Value)) return parameter.Value;
            }

            var revitElement = element?.Element;

            if (revitElement == null) return string.Empty;

            var value = FindParameter(revitElement, allowedResetParameter)?.AsValueString();

            if (string.IsNullOrWhiteSpace(value))
            {
                value = FindParameter(GetElementType(revitElement), allowedResetParameter)?.AsValueString();
            }

            return value ?? string.Empty;
        }

        /// <summary>
        /// Returns null when the element has no type, when the type id is not positive, or when the
        /// element has no document.
        /// </summary>
        private static Element GetElementType(Element element)
        {
            ElementId typeId = element.GetTypeId();

            if (typeId != ElementId.InvalidElementId && typeId.Value > 0L)
            {
                Document document = element.Document;

                if (document == null) return null;

                return document.GetElement(typeId);
            }

            return null;
        }

        /// <summary>
        /// Matches by definition name; if several parameters share a name, the first one enumerated
        /// wins.
        /// </summary>
        private static Parameter FindParameter(Element element, ResetParameter resetParameter)
        {
            if (element == null) return null;

            var parameters = element.Parameters;

            if (parameters == null) return null;

            return parameters.Cast<Parameter>().FirstOrDefault(p => p.Definition.Name == resetParameter.Name);
        }

        #endregion

        #region Rules

        /// <summary>
        /// The setup that waits for the window's controls: the saved rules are read.
        /// </summary>
        public void InitializeViewModel() => InitializeRules();

        private void InitializeRules()
        {
            var loadedRules = LoadRules();

            Rules = loadedRules ?? new ObservableCollection<Rule>();

            // A default rule is inserted at index 0 when no rule is the invalid default one, and
            // the first rule is then selected.
            if (Rules.FirstOrDefault(rule => !rule.IsValid) == null)
            {
                Rules.Insert(0, Rule.CreateDefault());
            }

            SelectedRule = Rules.First();
        }

        [BindableMethod("AddRule")]
        public void AddRule()
        {
            var ruleNames = Rules?.Select(rule => rule.Name) ?? Enumerable.Empty<string>();

            var rulesViewModel = new RulesViewModel(ruleNames,
                Parameters.Select(CreateParameterCustomValue), GetConvertItemsList());

            // A null result or a blank name means the dialog produced nothing to add.
            if (rulesViewModel.OutputRule == null || string.IsNullOrWhiteSpace(rulesViewModel.OutputRule.Name))
                return;

            // A rule saved under a new name is added; one saved as an update replaces the rule of
            // that name, and the replacement is appended at the end of the list.
            if (rulesViewModel.Mode != nameof(SavingMode.Update) || Rules.All(rule => rule.Name != rulesViewModel.OutputRule.Name))
            {
                Rules.Add(rulesViewModel.OutputRule);
            }
            else
            {
                var removed = Rules.Remove(Rules.First(rule => rule.Name == rulesViewModel.OutputRule.Name));

                Rules.Add(rulesViewModel.OutputRule);
            }

            SelectedRule = rulesViewModel.OutputRule;

            SaveRules();
        }

        [BindableMethod("EditRule")]
        public void EditRule(Rule rule)
        {
            var ruleNames = Rules?.Select(rule => rule.Name) ?? Enumerable.Empty<string>();

            var rulesViewModel = new RulesViewModel(ruleNames,
                Parameters.Select(CreateParameterCustomValue), rule, GetConvertItemsList());

            // SaveRules runs whatever the dialog outcome.
            SaveRules();
        }

        private string GetConvertItemsList()
        {
            if (Instances == null)
            { return string.Empty; }

            const string ConstantStringSeparator = ",";

            // Ids come only from valid instances, are deduplicated, sorted and joined with commas;
            // a null Instances gives an empty string.
            var elementIds = Instances
                .Select(instance => instance.Id)
                .Where(id => id > 0)
                .Distinct();

            return string.Join(ConstantStringSeparator, elementIds.OrderBy(id => id));
        }

        [BindableMethod("DeleteRule")]
        public void DeleteRule(Rule rule)
        {
            if (!ShowMessage.Show(LangDictRO.SureToDeleteRule, Window,
                250d, MessageBoxButtons.YesNo)) return;

            // Selection moves to the first other rule before removal, and the list is saved only
            // after the user confirms.
            SelectedRule = Rules.FirstOrDefault(r => !ReferenceEquals(r, rule));

            var removed = Rules.Remove(rule);

            SaveRules();
        }

        #endregion
    }
}
