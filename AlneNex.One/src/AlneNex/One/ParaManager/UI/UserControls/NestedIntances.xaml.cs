/*
 * Lets the user browse nested elements in a tree grouped by category, pick parameters in a grid
 * and queue their creation in the family. Initialize must run first: it builds the model, the tree
 * and the grid binding, and later calls only refresh the model. Each tree click rebuilds the grid
 * rows from the selected elements and unticks every parameter. The add button gathers the ticked
 * rows, asks where to create them and raises the external event. The TaskFinished callback then
 * copies the new family parameters into every element's choices and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using AlneNex.One.ParaManager.Enums;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.Commons.Enums;
using Autodesk.Revit.DB.Structure;
using Support;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    /// <summary>
    /// Interaction logic for NestedIntances.xaml
    /// </summary>
    public partial class NestedIntances : UserControl
    {
        #region Variables

        /// <summary>
        /// Stays null until the first Initialize call, so it also marks whether the tree has been
        /// built.
        /// </summary>
        private List<NestedElement> nestedElementList;

        /// <summary>
        /// Used as the owner of the create-option dialog so that dialog is centred over it.
        /// </summary>
        private FamilyWindow window;
        private NestedInstanceModel NestedElementParameterModel;

        #endregion

        #region Constructor

        public NestedIntances()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Only the first call builds the tree and the model; later calls reuse both and only
        /// refresh the model and the status.
        /// </summary>
        public void Initialize(FamilyWindow familyWindow, ViewModels.ParameterBaseModel parameterBase)
        {
            if (nestedElementList == null)
            {
                window = familyWindow;
                NestedElementParameterModel = new NestedInstanceModel(parameterBase);
                nestedElementList = NestedElementParameterModel.NestedElements;

                var categoryList = new List<NestedFamily>();

                //Get nested categories
                nestedElementList.GroupBy(x => x.CategoryName).ToList().ForEach(x =>
                {
                    // Each distinct CategoryName gets one root node, built from the category of
                    // its first element.
                    var nextParentCategory = new NestedFamily(x.First().Category);
                    categoryList.Add(nextParentCategory);
                    nextParentCategory.ChildrenElements = new List<object>();

                    // With one symbol group the elements hang straight under the root; with more,
                    // each group gets its own middle node. For example, elements of symbols A, A
                    // stay flat under the root, while A, B give two sub-nodes.
                    var childCategories = x.GroupBy(y => y.FamilySymbolName).ToList();
                    if (childCategories.Count == 1)
                    {
                        foreach (var child in x)
                        {
                            nextParentCategory.ChildrenElements.Add(child);
                        }

                        return;
                    }

                    childCategories.ForEach(y =>
                    {
                        // The middle node is built from the category of the group's first element,
                        // like the root.
                        var nextChildCategory = new NestedFamily(y.First().Category);
                        nextParentCategory.ChildrenElements.Add(nextChildCategory);

                        nextChildCategory.ChildrenElements = new List<object>();
                        y.ToList().ForEach(z =>
                        {
                            nextChildCategory.ChildrenElements.Add(z);
                        });
                    });
                });


                FamilyTree.ItemsSource = categoryList;
                // The grid starts on an empty list until a tree selection rebinds it in
                // loadCategoryParameter.
                ParametersGrid.ItemsSource = new List<NestedElementParameter>();
                // Roots whose container is not yet generated are skipped by the pattern match.
                foreach (var x in FamilyTree.Items)
                {
                    if (FamilyTree.ItemContainerGenerator.ContainerFromItem(x) is TreeViewItem item)
                    {
                        // Expanding and then collapsing leaves each root closed while having
                        // opened it once.
                        item.IsExpanded = true;
                        item.IsExpanded = false;
                    }
                }

            }
            else
            {
                NestedElementParameterModel.UpdateNestedElementsAssociateParameters();
                UpdateStatus();
            }

        }
        /// <summary>
        /// Refreshing the default view runs CheckSearchParameter again for every row with the new
        /// text.
        /// </summary>
        private void txtNestedParametersSearch_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (ParametersGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();
            }

        }
        /// <summary>
        /// Filter predicate handed to BindGridItems; a null read-only checkbox state counts as
        /// false.
        /// </summary>
        private bool CheckSearchParameter(object obj)
        {
            var parameterItemToSearch = ((NestedElementParameter)obj);
            var p = SearchTextBox.Text;
            var allow = (ShowReadonlyCheckBox.IsChecked).GetValueOrDefault();
            return NestedElementParameterModel.SearchTextFilter(parameterItemToSearch, p, allow);
        }

        private void trvFamilies_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            loadCategoryParameter();
        }
        /// <summary>
        /// Rebuilds the grid from the current tree selection, selects the matching ids in the
        /// active Revit document and updates the status.
        /// </summary>
        private void loadCategoryParameter()
        {
            var categoryIDNames = new List<ElementId>();
            var selectedElements = new List<NestedElement>();
            (from x in nestedElementList from y in x.NestedElementParameters select y).ToList().ForEach(y => y.IsChecked = false);

            // Ticks on every element's parameters and the header box are cleared first, so no
            // earlier selection carries over.
            CheckAllCheckBox.IsChecked = false;
            foreach (var item in FamilyTree.SelectedItems)
            {
                if (item is NestedElement category)
                {
                    categoryIDNames.Add(category.Category.Id);
                    selectedElements.Add(category);
                    continue;
                }

                // Any selected item that is not a NestedElement is cast to NestedFamily; another
                // type would throw here.
                var theFamily = (NestedFamily)item;
                var treeViewFamilyItem = (TreeViewItem)FamilyTree.ItemContainerGenerator.ContainerFromItem(theFamily);

                // Family nodes add only category ids for the Revit selection, never grid rows.
                foreach (var categoryElement in theFamily.NestedElements)
                {
                    if (treeViewFamilyItem?.IsSelected != false)
                    {
                        categoryIDNames.Add(categoryElement.Category.Id);
                    }
                }
            }



            // With no element selected this stays empty, and the grid binds to an empty list.
            var nestedSearchingMulti = new List<NestedElementParameter>();
            if (selectedElements.Count == 1)
            {
                nestedSearchingMulti = selectedElements[0].NestedElementParameters.ToList();
            }
            else if (selectedElements.Count > 1)
            {
                var tempSearchVarToGroup = new List<NestedElementParameter>();
                foreach (var category in selectedElements)
                {
                    tempSearchVarToGroup.AddRange(category.NestedElementParameters);
                }

                // Rows from several elements are merged by parameter id. For example, if two
                // elements both have id 123 named Width, one row is shown, which is the first
                // element's object. GetNestedParametersToCreate later expands that row by id to
                // every selected element.
                var tempSearchVarGorup = tempSearchVarToGroup.GroupBy(x => x.Parameter.Id.Value).ToList().Select(x => x.ToList()).ToList();
                var prepareToAddList = new List<NestedElementParameter>();

                foreach (var nestedParameter in tempSearchVarGorup)
                {
                    var first = nestedParameter.First();
                    if (nestedParameter.All(x => x.Name == first.Name))
                    {
                        prepareToAddList.Add(first);
                        continue;
                    }
                    // When the names under one id differ, the row is replaced by a loaded
                    // shared-parameter entry marked Existing.
                    var mySharedParameter = new NestedElementParameter(first);
                    mySharedParameter.SelectedAssociateFamilyParameter = mySharedParameter.AssociateFamilyParameters.First(x => x.Name == "");
                    mySharedParameter.UpdateStates = AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Existing;
                    prepareToAddList.Add(mySharedParameter);
                }

                nestedSearchingMulti = prepareToAddList;
            }

            ParametersGrid.ItemsSource = nestedSearchingMulti;
            ParametersGrid.Items.Filter = CheckSearchParameter;
            App.UiDocument.Selection.SetElementIds(categoryIDNames);
            UpdateStatus();
        }


        /// <summary>
        /// Only editable rows are ticked by the header box; unticking clears every row.
        /// </summary>
        private void Connect_CheckBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.ItemsSource == null)
            {
                return;
            }
            ParametersGrid.ItemsSource.Cast<NestedElementParameter>().Where(x => x.IsEditable).ToList().ForEach(x =>
            {
                x.IsChecked = true;
            });
        }

        private void Connect_CheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.ItemsSource == null)
            {
                return;
            }
            ParametersGrid.ItemsSource.Cast<NestedElementParameter>().ToList().ForEach(x =>
            {
                x.IsChecked = false;
            });
        }

        /// <summary>
        /// Toggling read-only visibility changes the filter result, so the view is refreshed and
        /// the status recomputed.
        /// </summary>
        private void cbShowReadonlyParameters_Checked(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();
            }
            UpdateStatus();
        }

        private void cbShowReadonlyParameters_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ParametersGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();
            }
            UpdateStatus();
        }



        #region Events

        /// <summary>
        /// Changes made while the dropdown is closed return at once. This covers the assignments in
        /// the loop below, so only a user's pick is copied across elements.
        /// </summary>
        private void cmbWsChooseFamilyParameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((System.Windows.Controls.ComboBox)sender).IsDropDownOpen is false)
            {
                return;
            }

            var categoryIDNames = new List<ElementId>();
            var selectedElements = new List<NestedElement>();


            foreach (var item in FamilyTree.SelectedItems)
            {
                if (item is NestedElement category)
                {
                    categoryIDNames.Add(category.Category.Id);
                    selectedElements.Add(category);
                    continue;
                }

                var theFamily = (NestedFamily)item;
                var treeViewFamilyItem = (TreeViewItem)FamilyTree.ItemContainerGenerator.ContainerFromItem(theFamily);

                foreach (var categoryElement in theFamily.NestedElements)
                {
                    if (treeViewFamilyItem?.IsSelected != false)
                    {
                        categoryIDNames.Add(categoryElement.Category.Id);
                    }
                }
            }

            if (selectedElements.Count > 1)
            {
                // The grid's selected row is taken as the source of the pick.
                var firstParameter = ((NestedElementParameter)ParametersGrid.SelectedItem);

                // Only elements that have a parameter with the same ParameterId are updated, and
                // among those only parameters whose Controller name matches. The source row itself
                // is part of this set and gets its own choice again.
                var allSameParameter = selectedElements.Where(x => x.NestedElementParameters.Any(y => y.ParameterId == firstParameter.ParameterId)).ToList();

                foreach (var item in allSameParameter)
                {
                    var theParameter = item.NestedElementParameters.First(x => x.ParameterId == firstParameter.ParameterId);

                    if (theParameter.Controller.Name != firstParameter.Controller.Name) continue;

                    // The choice is matched by name among the element's own options; First throws
                    // if that element has no option with the name.
                    theParameter.SelectedAssociateFamilyParameter = theParameter.AssociateFamilyParameters.First(x => x.Name == firstParameter.SelectedAssociateFamilyParameter.Name);
                    theParameter.UpdateStates = AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Modified;
                }
            }

            CollectionViewSource.GetDefaultView(ParametersGrid.ItemsSource).Refresh();
        }

        #endregion

        /// <summary>
        /// At least one ticked row is required; otherwise the user gets a no-selection message.
        /// Failures while gathering or queueing are logged, not rethrown.
        /// </summary>
        private void btnAddNestedParameter_Click(object sender, RoutedEventArgs e)
        {
            var nestedparameterToCreate = new List<NestedElementParameter>();
            if (ParametersGrid.ItemsSource != null)
            {
                var selectedParameters = ParametersGrid.ItemsSource.Cast<NestedElementParameter>().ToList();
                if (selectedParameters.Where(x => x.IsChecked == true).ToList().Count <= 0)
                {
                    _ = AlertService.ShowNoSelectionMessage(SharedStrings.ItemIsUnSelected);
                    return;
                }

                try
                {
                    nestedparameterToCreate = GetNestedParametersToCreate();
                    MigrateNestedParameters(nestedparameterToCreate);
                }
                catch (Exception ex)
                {
                    App.Logger.Error(ex);
                }
            }
            else
            {
                _ = AlertService.ShowNoSelectionMessage(SharedStrings.NoParametersLoaded);
            }
        }

        /// <summary>
        /// With exactly one element selected, the ticked rows are used as they are. Otherwise each
        /// selected element adds its own parameters whose id is among the ticked ones, so a merged
        /// row yields one entry per element. If only family nodes are selected, the result is
        /// empty. Errors are logged and whatever was gathered so far is returned.
        /// </summary>
        private List<NestedElementParameter> GetNestedParametersToCreate()
        {
            #region Create checked Nestedparameter in Nestedcategory
            var nestedparameterToCreate = new List<NestedElementParameter>();

            var selectedParameters = ParametersGrid.ItemsSource.Cast<NestedElementParameter>().Where(x => x.IsChecked == true).ToList();
            if (selectedParameters.Count > 0)
            {
                try
                {
                    var selectedCategores = new List<NestedElement>();

                    foreach (var item in FamilyTree.SelectedItems)
                    {
                        if (item is NestedElement category)
                        {
                            selectedCategores.Add(category);
                        }
                    }

                    if (selectedCategores.Count == 1)
                    {
                        nestedparameterToCreate = selectedParameters;
                    }
                    else
                    {
                        var selectedParametersId = selectedParameters.Select(x => x.Parameter.Id.Value).ToList();
                        foreach (var theCategory in selectedCategores)
                        {
                            nestedparameterToCreate.AddRange(
                                theCategory.NestedElementParameters
                                .Where(x =>
                                selectedParametersId.Contains(x.ParameterId.Value)));
                        }
                    }

                }
                catch (Exception ex)
                {
                    App.Logger.Error(ex);
                }
            }
            #endregion

            return nestedparameterToCreate;
        }

        public List<NestedElementParameter> GetNestedParameters()
        {
            return NestedElementParameterModel.GetNestedParameters();
        }

        /// <summary>
        /// Nothing is queued if the dialog is cancelled or closed.
        /// </summary>
        private void MigrateNestedParameters(List<NestedElementParameter> nestedparameterToCreate)
        {
            var option = new RadioButtonWindow(MigrateInTypeInstanceOrBothStrings.CreateInInstance, MigrateInTypeInstanceOrBothStrings.CreateInType, MigrateInTypeInstanceOrBothStrings.CreateInBoth, true, false)
            {
                Owner = window,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            bool? optionResult = option.ShowDialog();
            if (optionResult == null || optionResult == false) return;



            // The handler is subscribed before the event is raised, so it is already attached when
            // the task finishes.
            ExternalParameterHandler.GetInstance().TaskFinished += MigrationFamilyEventHandler;
            ExternalParameterHandler.GetInstance().NestedElementParameters = nestedparameterToCreate;
            // The option is set from the first radio button only.
            ExternalParameterHandler.GetInstance().SetTaskOption(option.FirstRadioButton.IsChecked.GetValueOrDefault());
            ExternalParameterHandler.GetInstance().IsNestedParameterTask = true;
            // Raising only queues the work; Revit runs the handler later, and
            // MigrationFamilyEventHandler reacts when TaskFinished fires.
            _ = ExternalParameterHandler.ExternalEvent.Raise();

        }

        /// <summary>
        /// Runs once per raised task because it unsubscribes itself; otherwise later tasks would
        /// fire it again.
        /// </summary>
        private void MigrationFamilyEventHandler()
        {
            NestedElementParameterModel.ParentModel.AutoNestedElementUpdate(false);
            ExternalParameterHandler.GetInstance().TaskFinished -= MigrationFamilyEventHandler;
            // Each key is an InternalDefinition and each value a new family parameter. Every value
            // is added to the options of every nested parameter with that definition, across all
            // elements, not just the selected ones.
            var paraIdTTT = ExternalParameterHandler.GetInstance().FinalNestedParameterToAssociateFamilyParameter;
            foreach (var item1 in paraIdTTT)
            {
                foreach (var item2 in item1.Value)
                {
                    foreach (var item3 in nestedElementList)
                    {
                        var yyfyf = item3.NestedElementParameters.Where(x => x.InternalDefinition == item1.Key);
                        foreach (var zzz in yyfyf)
                        {
                            zzz.AssociateFamilyParameters.Add(item2);
                        }
                    }
                }
            }

            // The reload rebinds the grid with the new options and also clears all ticks.
            loadCategoryParameter();
        }

        /// <summary>
        /// Passes the selected tree items and the read-only flag to the model.
        /// </summary>
        public void UpdateStatus()
        {
            NestedElementParameterModel.UpdateStatus(FamilyTree.SelectedItems.Cast<object>().ToList(), ShowReadonlyCheckBox.IsChecked.GetValueOrDefault());
        }

        /// <summary>
        /// Initializes the panel with the hosting family window and its parameter model, then
        /// updates the layout.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var familyWindow = Window.GetWindow(this) as FamilyWindow;
            Initialize(familyWindow, familyWindow?.FamilyParameterModel);
            UpdateLayout();
        }
    }

}
