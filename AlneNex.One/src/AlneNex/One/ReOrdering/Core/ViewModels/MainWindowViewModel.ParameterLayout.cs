/*
 * Lines up the chosen parameters across the instances of every checked type, refreshes each shared
 * parameter while a progress window is shown, and then works out the sort parameter the view
 * offers. ReorderInstances uses the first instance of each checked type as that type's
 * representative. Within a type it picks a primary instance with PickPrimaryInstance and copies
 * its parameter layout and selection onto the other instances. It then intersects the parameter
 * names of all representatives to build Parameters and CommonParameters. The remaining methods act
 * on the checked instances: they open a section box, queue a saved selection create or update
 * through an external event, and set the isolate ribbon button.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core.UserControls;
using AlneNex.One.ReOrdering.UI.Windows;
using AlneNex.One.Revit;
using AlneNex.One.SectionBox.Helpers;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using ViewModelBase = AlneNex.One.Commons.ViewModels.ViewModelBase;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Raises the change notification only when a different navigator reference is assigned;
        /// the family and type navigators below follow the same rule.
        /// </summary>
        public NavigatorViewModel<InstanceCategory> CategoryNavigatorViewModel
        {
            get => categoryNavigator;
            set
            {
                if (categoryNavigator == value) return;
                categoryNavigator = value;
                OnPropertyChanged(() => CategoryNavigatorViewModel);
            }
        }

        public NavigatorViewModel<InstanceFamily> FamilyNavigatorViewModel
        {
            get => familyNavigator;
            set
            {
                if (familyNavigator == value) return;
                familyNavigator = value;
                OnPropertyChanged(() => FamilyNavigatorViewModel);
            }
        }

        public NavigatorViewModel<InstanceType> TypeNavigatorViewModel
        {
            get => typeNavigator;
            set
            {
                if (typeNavigator == value) return;
                typeNavigator = value;
                OnPropertyChanged(() => TypeNavigatorViewModel);
            }
        }

        /// <summary>
        /// Unlike the other collection properties, assigning here neither raises a notification nor
        /// clears any checks.
        /// </summary>
        public ObservableCollection<InstanceCategory> InstanceCategories
        {
            get => instanceCategories;
            set => instanceCategories = value;
        }
        /// <summary>
        /// Assigning a different collection clears every category check through
        /// DeselectAllCategories, and assigning the same reference does nothing; the family and
        /// type collections below behave the same way.
        /// </summary>
        public ObservableCollection<InstanceCategory> FilteredInstanceCategories
        {
            get => categories;
            set
            {
                if (categories == value) return;
                categories = value;
                DeselectAllCategories();
            }
        }
        public ObservableCollection<InstanceFamily> InstanceFamilies
        {
            get => families;
            set
            {
                if (families == value) return;
                families = value;
                DeselectAllFamilies();
            }
        }
        public ObservableCollection<InstanceType> InstanceTypes
        {
            get => types;
            set
            {
                if (types == value) return;
                types = value;
                DeselectAllTypes();
            }
        }

        /// <summary>
        /// Gets its result in two passes: it aligns parameters within each checked type, then
        /// refreshes every parameter name that all type representatives share, and finally restores
        /// the sort parameter by name.
        /// </summary>
        private void ReorderInstances()
        {
            // With no instances it clears Parameters and SelectedParameter and returns before
            // IsEnabled or any window is touched.
            if (Instances == null || Instances.Count == 0)
            {
                SelectedParameter = null;
                Parameters = new ObservableCollection<ParameterInfo>();
                return;
            }

            IsEnabled = false;
            // Maps each checked type to its instances; a null IsChecked counts as unchecked.
            var instanceTypes = InstanceTypes?.Where(w => w.IsChecked)?.ToDictionary(s => s, s => s.Instances);

            // The first instance of each checked type stands for that type in the name
            // intersections further down.
            var allInstances = instanceTypes?.Select(s => s.Value.FirstOrDefault()).Where(w => w != null).ToList();

            if (allInstances == null || !allInstances.Any())
            {
                return;
            }
            // Representatives with no selected parameter names are given defaults first, so the
            // primary-instance search has candidates.
            foreach (var instance in allInstances)
            {
                if (instance.SelectedParameter == null)
                {
                    SetDefaultParameters(instance);
                }
            }
            // The progress window is a WPF window, so it is created, updated and closed only
            // through View's dispatcher.
            ProgressWindow progressWindow = null;
            Window.Dispatcher.Invoke(() =>
            {
                progressWindow = new ProgressWindow();
                progressWindow.Show();
            });
            var progressIndex = 1;
            var sheetsCount = instanceTypes.SelectMany(s => s.Value).Count();
            // Keeps the bar to roughly twenty updates: 100 instances give a step of 5, while 12
            // instances give a step of 12, so the bar moves only when the index reaches 12.
            var showStep = sheetsCount < 20 ? sheetsCount : sheetsCount / 20;

            Window.Dispatcher.Invoke(() => progressWindow.LabelMessage = LangDictRO.EvaluatingInstanceParaVal);
            foreach (var (_, instances) in instanceTypes)
            {
                var mainInstance = PickPrimaryInstance(instances);
                if (mainInstance == null) continue;
                if (instances.Count() != 1)
                {
                    // When more than one instance in a type has several selected names, no layout
                    // is copied for that type and progress simply jumps by the type's size.
                    if (instances.Count(c => c.SelectedParameter == null) > 1)
                    {
                        progressIndex += instances.Count();
                        var progress = progressIndex * 100 / sheetsCount;
                        Window.Dispatcher.Invoke(() => progressWindow.PropagateProgressToView(progress));
                    }
                    else
                    {
                        // Every non-primary instance takes the primary's order: for each primary
                        // parameter it keeps its own entry of the same name, otherwise it uses the
                        // primary's entry. For example, a primary [A,B] and an instance [B,C] give
                        // the instance [A(primary's), B(own)], and C is dropped.
                        foreach (var instance in instances.Where(w => w != mainInstance))
                        {
                            var progress = progressIndex * 100 / sheetsCount;
                            if (progressIndex % showStep == 0)
                            {
                                Window.Dispatcher.Invoke(() => progressWindow.PropagateProgressToView(progress));
                            }
                            progressIndex++;
                            instance.ParameterInfoCollection = new ConcurrentBag<ParameterInfo>(mainInstance.ParameterInfoCollection.Select(s => instance.ParameterInfoCollection.FirstOrDefault(w => w.Name == s.Name) ?? s));
                            var names = new List<string> { mainInstance.SelectedParameter.Name };
                            var itemsToSelect = instance.ParameterInfoCollection.Where(w => names.Contains(w.Name)).ToList();
                            // The selection is rebuilt by name from the primary's selection, so it
                            // points at the instance's new list entries.
                            instance.SelectedParameter = itemsToSelect.FirstOrDefault();
                        }
                    }
                }
            }

            // Parameters are the first representative's names, sorted by name, that every
            // representative also has. Representatives [A,B,C] and [B,C,D] give B, C.
            var orderedParameters = allInstances?.Select(s => s.ParameterInfoCollection.OrderBy(o => o.Name)).ToList();
            var parameterBags = allInstances?.Select(s => new ConcurrentBag<ParameterInfo>(s.ParameterInfoCollection)).ToList();
            Parameters = new ObservableCollection<ParameterInfo>(orderedParameters[0]
                .Where(p => orderedParameters.All(list => list.Any(w => w.Name == p.Name))));
            progressIndex = 1;
            // When Parameters is empty the count and step are both 0, and the loop below never
            // runs, so nothing is divided or taken modulo by zero.
            var parametersCount = Instances.Count * Parameters.Count;
            showStep = parametersCount < 20 ? parametersCount : parametersCount / 20;

            Window.Dispatcher.Invoke(() => progressWindow.LabelMessage = LangDictRO.CollectingCommonParameters);

            foreach (var parameter in Parameters)
            {
                // Looks at every instance, checked or not, and keeps only those that carry this
                // parameter name.
                var instanceParameters = Instances.ToDictionary(s => s, s => s.ParameterInfoCollection.FirstOrDefault(w => w.Name == parameter.Name))
                    .Where(w => w.Value != null).ToList();
                if (instanceParameters.Count == 0)
                {
                    // When no instance has the name, progress still advances by this parameter's
                    // share, which is Instances.Count.
                    progressIndex += parametersCount / Parameters.Count;
                    var progress = progressIndex * 100 / parametersCount;
                    Window.Dispatcher.Invoke(() => progressWindow.PropagateProgressToView(progress));
                    continue;
                }

                foreach (var instanceParameter in instanceParameters)
                {
                    var progress = progressIndex * 100 / parametersCount;
                    if (progressIndex % showStep == 0)
                    {
                        Window.Dispatcher.Invoke(() => progressWindow.PropagateProgressToView(progress));
                    }
                    progressIndex++;
                    var parameterInfo = instanceParameter.Value;
                    // Each parameter is passed to its own Refresh callback, if one is set.
                    parameterInfo?.EvaluateParameter?.Invoke(parameterInfo);
                }
            }

            Window.Dispatcher.Invoke(() => progressWindow.Close());

            // Uses the same name intersection as Parameters, but draws it from the snapshot bags
            // rather than from the name-sorted lists.
            CommonParameters = new ObservableCollection<ParameterInfo>(parameterBags[0]
                .Where(p => parameterBags.All(bag => bag.Any(w => w.Name == p.Name))));

            if (Parameters.Count > 0)
            {
                // The first run caches the default choice. Later runs reselect that cached name,
                // and fall back to the first parameter without updating the cache.
                if (cachedParameter == null)
                {
                    SelectedParameter = Parameters.FirstOrDefault();
                    cachedParameter = SelectedParameter;
                }
                else
                {
                    SelectedParameter = Parameters.FirstOrDefault(w => w.Name == cachedParameter.Name) ?? Parameters.FirstOrDefault();
                }
            }
            else
            {
                // With no shared parameters the view reports no elements, order button
                // availability is recomputed on the UI thread, and the order button is turned off.
                HasElements = false;
                Window.Dispatcher.Invoke(() => UpdateButtonStates());
                if (IsOrderButtonEnabled)
                {
                    IsOrderButtonEnabled = false;
                }
            }
            IsEnabled = true;
        }

        /// <summary>
        /// Only instances with at least one selected name qualify, and null comes back when none
        /// do. If the first candidate's element id is a linked one (a null id is read as the
        /// default value), the first candidate whose names are not all blank is preferred.
        /// Otherwise the first candidate is returned.
        /// </summary>
        private static Instance PickPrimaryInstance(IEnumerable<Instance> instances)
        {
            if (instances == null || !instances.Any()) return null;
            var filtered = instances.Where(w => w.SelectedParameter != null);

            var firstOrDeafult = filtered.FirstOrDefault();
            if (firstOrDeafult != null)
            {
                var elementId = firstOrDeafult.Element?.Id;
                if (firstOrDeafult.Element?.Document?.IsLinked ?? false)
                {
                    foreach (var instance in filtered)
                    {
                        if (!string.IsNullOrWhiteSpace(instance.SelectedParameter.Value))
                        {
                            return instance;
                        }
                    }
                }
            }
            return filtered.FirstOrDefault();
        }

        /// <summary>
        /// Resolves each checked instance to its element in the active document, then hands these
        /// elements to the section box plugin together with the application's current selection and
        /// settings. An alert is shown when nothing is checked.
        /// </summary>
        [BindableMethod("SectionBox")]
        public void SectionBox()
        {
            var uiDocument = AppState.ActiveUIDocument;
            var document = uiDocument.Document;

            if (Instances == null || Instances.Count < 1)
                return;

            var instanceTypes = Instances.Where(w => w.IsSelected);
            if (!instanceTypes.Any())
            {
                ShowMessage.Show(LangDictCommon.NoElementsSelected, Window);
                return;
            }

            var selectedElements = instanceTypes.Select(el => el.Element).ToList();

            SectionBoxManager.ShowSectionBox(nameof(ReOrdering), uiDocument, SectionBoxPluginOpened.FromPlugin, ReOrderingManager.Logger, selectedElements, Window);
        }

        /// <summary>
        /// Gathers the names of existing saved selections and parameter filters so the naming
        /// dialog can weigh the new name against them. The model is not changed here: the request
        /// is queued and the external event is raised, so the work runs in Revit's API context.
        /// </summary>
        private void SaveSelection()
        {
            var document = AppState.ActiveUIDocument.Document;

            if (Instances == null || Instances.Count < 1)
                return;

            var instanceTypes = Instances.Where(w => w.IsSelected);
            if (!instanceTypes.Any())
            {
                ShowMessage.Show(LangDictCommon.NoElementsSelected, Window);
                return;
            }

            var savedSelections = new FilteredElementCollector(document).OfClass(typeof(SelectionFilterElement)).Select(s => new SavedSelection(s.Name, s.Id.Value)).ToList();
            var filterparams = new FilteredElementCollector(document).OfClass(typeof(ParameterFilterElement)).Select(s => s.Name);
            var modalView = new NewSelectionNameViewModel(filterparams, savedSelections.Select(ss => ss.Name));

            // The request is built only when CurrentModifier returns true for the dialog.
            if (modalView.ShowDialog(Window))
            {
                // An update writes into the saved selection of that name; a new name creates one.
                var savedSelection = savedSelections.FirstOrDefault(s => s.Name == modalView.SelectionName) ?? new SavedSelection(modalView.SelectionName, -1);
                if (modalView.Mode == SavingMode.Save)
                {
                    var request = new SaveSelectionEvent
                    {
                        CurrentSelectionInfo = savedSelection,
                        Instances = instanceTypes
                    };
                    RevitController.Instance.ExternalEventManager.AddRequest(request);
                    RevitController.Instance.ExternalEvent.Raise();
                    return;
                }
                // An update also carries the existing saved selections; any other saving mode
                // sends nothing.
                if (modalView.Mode == SavingMode.Update)
                {
                    var request = new UpdateSelectionEvent
                    {
                        CurrentSelectionInfo = savedSelection,
                        Instances = instanceTypes,
                        SavedSelections = savedSelections
                    };
                    RevitController.Instance.ExternalEventManager.AddRequest(request);
                    RevitController.Instance.ExternalEvent.Raise();
                }
            }
        }

        /// <summary>
        /// The ribbon button is checked only when isolation is on and the active view allows
        /// isolation; in every other case it is set without the flag.
        /// </summary>
        public void EnableIsolateElements()
        {
            if (!CategorySorting.IsElementsIsolate())
            {
                IsolateChecked = false;
            }
            else
            {
                if (AppState.ActiveUIDocument.ActiveView.CanUseTemporaryVisibilityModes())
                {
                    IsolateChecked = true;
                }
                else
                {
                    IsolateChecked = false;
                }
            }
        }
    }
}
