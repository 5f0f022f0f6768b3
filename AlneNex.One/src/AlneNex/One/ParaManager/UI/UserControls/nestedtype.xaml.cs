/*
 * Drives a two-grid panel. The left grid lists nested families from the view model. The right grid
 * shows the parameters of the families that have writable parameters, merged into one row per
 * parameter definition when more than one family qualifies. Check boxes, the search box and the
 * read-only toggle either rerun the parameter filter or rebuild the right grid, and each rebuild
 * also selects those families in the active document. Adding links gathers the checked parameters
 * for the highlighted families, asks for a scope, then hands the work to the shared
 * ExternalParameterHandler and raises its external event. When that task finishes, FinishTask adds
 * the new family parameters as options and rebuilds the grid. Initialize must run before any
 * handler, because they all use the view model and family list it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.UI;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.CustomDataGrid;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using Support;
using NestedElementParameter = AlneNex.One.ParaManager.Models.NestedElementParameter;
using NestedFamily = AlneNex.One.ParaManager.Models.NestedFamily;
using RadioButtonWindow = AlneNex.One.ParaManager.UI.Windows.RadioButtonWindow;

namespace AlneNex.One.ParaManager.UI.UserControls;

public partial class NestedType
{
	/// <summary>
	/// The same list as the view model's NestedFamilies and the left grid's source, so changes to
	/// its items show in the grid. A null value also marks that Initialize has not run yet.
	/// </summary>
	private List<NestedFamily> _nestedFamilies;
	private FamilyWindow _familyWindow;
	private NestedTypeModel _viewModel;

	public NestedType()
	{
		InitializeComponent();
		// The families grid's highlighted rows reach the view model's SelectedItems, which its
		// context menu's commands read.
		var selection = new DataGridSelectionBehavior<NestedFamily>();
		BindingOperations.SetBinding(selection, DataGridSelectionBehavior<NestedFamily>.SelectedItemsProperty, new System.Windows.Data.Binding("SelectedItems"));
		Interaction.GetBehaviors(familiesGrid).Add(selection);
	}

	/// <summary>
	/// Only the first call builds the view model and binds the grids. Later calls ignore both
	/// arguments and only reload parameters into the existing view model.
	/// </summary>
	public void Initialize(FamilyWindow familyWindow, ParameterBaseModel parameterBase)
	{
		if (_nestedFamilies == null)
		{
			_familyWindow = familyWindow;
			_viewModel = new NestedTypeModel(parameterBase);
			_nestedFamilies = _viewModel.NestedFamilies;
			familiesGrid.ItemsSource = _nestedFamilies;
			DataContext = _viewModel;
		}
		else
		{
			_viewModel.UpdateNestedElementsAssociateParameters();
			UpdateLayout();
		}
	}

	private void txtNestedParametersSearch_TextChanged(object sender, TextChangedEventArgs e)
	{
		if (parametersGrid.ItemsSource != null)
		{
			CollectionViewSource.GetDefaultView(parametersGrid.ItemsSource).Refresh();
		}
	}

	/// <summary>
	/// Called by the parameter view for each row. It passes the current search text and the
	/// read-only toggle to the view model's matching rule, and a null toggle state counts as
	/// unchecked.
	/// </summary>
	private bool NestedParameter_Filter(object item)
	{
		NestedElementParameter nestedElementParameter = (NestedElementParameter)item;
		string searchText = txtNestedParametersSearch.Text;
		NestedTypeModel viewModel = _viewModel;
		NestedElementParameter parameter = nestedElementParameter;
		string searchTerm = searchText;
		bool showReadonly = cbShowReadonlyParameters.IsChecked ?? false;
		return viewModel.SearchTextFilter(parameter, searchTerm, showReadonly);
	}

	/// <summary>
	/// Rebuilds the right grid from the families that have writable parameters, whatever their
	/// check state. Every State flag is cleared first, so a rebuild never keeps old ticks. With no
	/// qualifying family, the grid gets an empty list and the document selection is cleared.
	/// </summary>
	private void RefreshNestedParameterGrid()
	{
		if (familiesGrid.ItemsSource == null)
		{
			return;
		}

		List<ElementId> nestedFamilyIds = new List<ElementId>();

		List<NestedFamily> filteredNestedFamilies = new List<NestedFamily>();

		// Reset parameters of all nested families
		foreach (var nestedFamilyType in _nestedFamilies)
		{
			nestedFamilyType.NestedElementParameters.ForEach(x => x.State = false);
		}

		// Setting this to false raises Connect_CheckBoxAll_Unchecked, which runs against the old
		// grid source before it is replaced.
		chkConnectAll.IsChecked = false;

		// Filter nested families with writable parameters
		foreach (NestedFamily nestedFamilyType in familiesGrid.ItemsSource)
		{
			if (nestedFamilyType.HasWritableParameters)
			{
				nestedFamilyIds.Add(new ElementId(nestedFamilyType.ElementId));
				filteredNestedFamilies.Add(nestedFamilyType);
			}
		}

		// Create new temporary nested parameters to display
		List<NestedElementParameter> nestedParametersToDisplay = new List<NestedElementParameter>();
		// Display parameters for a single nested family
		if (filteredNestedFamilies.Count == 1)
		{
			// With a single family, its own parameter objects are shown, so grid edits act on that
			// family directly.
			nestedParametersToDisplay.AddRange(filteredNestedFamilies.First().NestedElementParameters);
		}
		// Display one parameter for multiple nested families
		else if (filteredNestedFamilies.Count > 1)
		{
			// Get all nested parameters from chosen nested families
			List<NestedElementParameter> flattenNestedParameters = new List<NestedElementParameter>();
			foreach (NestedFamily nestedFamilyType in filteredNestedFamilies)
			{
				flattenNestedParameters.AddRange(nestedFamilyType.NestedElementParameters);
			}

			// Group nested parameters by parameter id
			List<List<NestedElementParameter>> groupedParameters = flattenNestedParameters.GroupBy(nestedParameter =>
					nestedParameter.ParameterDefinition.GetElementId().GetIdValue())
				.Select(group => group.ToList()).ToList();

			// Create new temporary nested parameter
			List<NestedElementParameter> nestedParameters = new List<NestedElementParameter>();
			foreach (List<NestedElementParameter> nestedParametersGroup in groupedParameters)
			{
				NestedElementParameter nestedElementParameter = nestedParametersGroup.First();

				// If every parameter in the group is already associated, the first family's real
				// object is shown. In the example, that is A's parameter when both A and B are
				// associated.
				if (nestedParametersGroup.All(nestedParameter => nestedParameter.IsAssociatedToFamily))
				{
					nestedParameters.Add(nestedElementParameter);
				}
				else
				{
					// In a mixed group, the row shows a clone instead of the group's first
					// parameter. The clone is set to the first option whose ParameterName is empty
					// and is marked Existing. First throws if no such option exists.
					NestedElementParameter tempNestedParameter = nestedElementParameter.Clone();
					AssociateFamilyParameter emptyAssociateParameter = tempNestedParameter.FamilyParameterValues.First(value => value.ParameterName == "");
					tempNestedParameter.SetAssociatedFamilyAndType(emptyAssociateParameter);
					tempNestedParameter.UpdateStates = UpdateStates.Existing;
					nestedParameters.Add(tempNestedParameter);
				}
			}

			nestedParametersToDisplay = nestedParameters;
		}

		// Display nested parameters to grid
		parametersGrid.ItemsSource = nestedParametersToDisplay; parametersGrid.Items.Filter = NestedParameter_Filter;
		// Selects the qualifying families in the model, so the selection always follows the last
		// rebuild.
		App.UIApplication.ActiveUIDocument.Selection.SetElementIds(nestedFamilyIds);
		UpdateLayout();
	}

	private void Connect_CheckBoxAll_Checked(object sender, RoutedEventArgs e)
	{
		if (parametersGrid.ItemsSource == null)
		{
			return;
		}

		// Only editable rows are ticked. ToList is needed because ForEach is a List method.
		parametersGrid.ItemsSource.Cast<NestedElementParameter>().
			Where(x => x.IsEditable).ToList().ForEach(x => x.State = true);
	}

	private void Connect_CheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
	{
		if (parametersGrid.ItemsSource == null)
		{
			return;
		}
		parametersGrid.ItemsSource.Cast<NestedElementParameter>().
			Where(x => x.IsEditable).ToList().ForEach(x => x.State = false);
	}

	/// <summary>
	/// Both toggle handlers rerun the filter through the default view, so read-only rows appear or
	/// hide without rebuilding the list.
	/// </summary>
	private void cbShowReadonlyParameters_Checked(object sender, RoutedEventArgs e)
	{
		if (parametersGrid.ItemsSource != null)
		{
			CollectionViewSource.GetDefaultView(parametersGrid.ItemsSource).Refresh();
		}

		UpdateLayout();
	}

	private void cbShowReadonlyParameters_Unchecked(object sender, RoutedEventArgs e)
	{
		if (parametersGrid.ItemsSource != null)
		{
			CollectionViewSource.GetDefaultView(parametersGrid.ItemsSource).Refresh();
		}

		UpdateLayout();
	}

	private void cmbWsChooseFamilyParameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		// Reacts only while the drop-down is open, which skips selection changes made by binding
		// when rows are created or refreshed.
		if (((ComboBox)sender).IsDropDownOpen)
		{
			List<NestedFamily> nestedFamiliesHasParameterToApplyValue = new List<NestedFamily>();
			foreach (NestedFamily nestedFamilyType in _nestedFamilies.Where(x => x.HasWritableParameters))
			{
				nestedFamiliesHasParameterToApplyValue.Add(nestedFamilyType);
			}
			if (nestedFamiliesHasParameterToApplyValue.Count > 1)
			{
				// The row being edited is taken to be the grid's selected item.
				NestedElementParameter selectedNestedParameter = (NestedElementParameter)parametersGrid.SelectedItem;
				foreach (NestedFamily nestedFamilyType in nestedFamiliesHasParameterToApplyValue)
				{
					// Copies the chosen option to the matching parameter in every qualifying
					// family. The option is found by name in that family's own list, and it is
					// marked Modified only when the name actually changes.
					if (nestedFamilyType.NestedElementParameters.Any(
							x => x.ParameterDefinition.GetElementId() == selectedNestedParameter.ParameterDefinition.GetElementId()))
					{
						NestedElementParameter existingNestedParameter = nestedFamilyType.NestedElementParameters
							.First(x => x.ParameterDefinition.GetElementId() == selectedNestedParameter.ParameterDefinition.GetElementId());

						if (existingNestedParameter.AssociatedFamilyParameter.ParameterName !=
						    selectedNestedParameter.AssociatedFamilyParameter.ParameterName)
						{
							existingNestedParameter.SetAssociatedFamilyAndType(existingNestedParameter.FamilyParameterValues.First(x =>
								x.ParameterName == selectedNestedParameter.AssociatedFamilyParameter.ParameterName));
							existingNestedParameter.UpdateStates = UpdateStates.Modified;
						}
					}
				}
			}

			CollectionViewSource.GetDefaultView(parametersGrid.ItemsSource).Refresh();
		}
	}

	/// <summary>
	/// Every failed guard, except having no checked parameter, falls through to the default
	/// message. The return after the inner block stops the default message from also appearing.
	/// </summary>
	private void btnAddNestedParameter_Click(object sender, RoutedEventArgs e)
	{
		List<NestedElementParameter> newNestedParametersToAdd = new List<NestedElementParameter>();
		if (parametersGrid.ItemsSource != null)
		{
			if (familiesGrid.ItemsSource != null)
			{
				if (familiesGrid.ItemsSource.Cast<NestedFamily>().Any(x => x.HasWritableParameters))
				{
					if (parametersGrid.ItemsSource.Cast<NestedElementParameter>().Count(x => x.IsChecked) > 0)
					{
						try
						{
							// The log records any exception from gathering or queueing, and the
							// panel stays open.
							newNestedParametersToAdd = GetNestedParametersToCreate();

							Process(newNestedParametersToAdd);
						}
						catch (Exception exception)
						{
							App.Logger.LogError(exception);
						}
					}
					else
					{
						Notification.HandleNoNestedParameterSelectedMessageBox();
					}

					return;
				}
			}
		}

		Notification.HandleDefaultMessageBox();
	}

	/// <summary>
	/// Uses the highlighted rows (SelectedItems) of the left grid, not their check boxes. With
	/// exactly one highlighted family, the checked rows are returned as they are.
	/// </summary>
	private List<NestedElementParameter> GetNestedParametersToCreate()
	{
		List<NestedElementParameter> NestedElementParameters = new List<NestedElementParameter>();

		List<NestedElementParameter> tempNestedParameters = parametersGrid.ItemsSource.Cast<NestedElementParameter>().Where(x => x.IsChecked).ToList();

		if (tempNestedParameters.Count > 0)
		{
			try
			{
				List<NestedFamily> nestedFamilies = new List<NestedFamily>();
				foreach (NestedFamily item in familiesGrid.SelectedItems)
				{
					nestedFamilies.Add(item);
				}

				if (nestedFamilies.Count == 1)
				{
					// Only one nested type choosen, populate all nested parameters for nested type
					NestedElementParameters = tempNestedParameters;
				}
				else
				{
					// Multiple nested types choosen, filter nested parameters
					List<long> commonNestedParameterDefinitionId = tempNestedParameters.Select(x => x.ParameterDefinition.GetElementId().GetIdValue()).ToList();

					foreach (NestedFamily nestedFamily in nestedFamilies)
					{
						List<NestedElementParameter> matchingNestedParameters = nestedFamily.NestedElementParameters.Where(x =>
							commonNestedParameterDefinitionId.Contains(x.ParameterDefinition.GetElementId().GetIdValue())).ToList();

						NestedElementParameters.AddRange(matchingNestedParameters);
					}
				}
			}
			catch (Exception exception)
			{
				// On failure, whatever was gathered before the exception is still returned.
				App.Logger.LogError(exception);
			}
		}

		return NestedElementParameters;
	}

	public List<NestedElementParameter> GetNestedParameters()
	{
		return _viewModel.GetNestedParameters();
	}

	private void Process(List<NestedElementParameter> nestedElementParameters)
	{
		RadioButtonWindow choosingWindow = new RadioButtonWindow(LanguageService.Tran("ApplySelection"), LanguageService.Tran("PleaseChooseAnOption"),
			LanguageService.Tran("currentFamilyType"), true, true)
		{
			Owner = _familyWindow,
			WindowStartupLocation = WindowStartupLocation.CenterOwner
		};
		// Cancelling the dialog leaves nothing queued or locked.
		if (choosingWindow.ShowDialog() == true)
		{
			_viewModel.ParentModel.LockButtonsWhenGettingInfo(true);
			// The handler's fields are all set before Raise, so they are in place when the queued
			// task runs. The parent's buttons stay locked until FinishTask.
			ExternalParameterHandler.Instance.NestedElementParameters = nestedElementParameters;
			ExternalParameterHandler.Instance.IsCreatingNestedElementParameters = true;
			ExternalParameterHandler.Instance.IsApplyingToCurrentCategoryInstance = choosingWindow.FirstRadioButton.IsChecked == true;
			// FinishTask unsubscribes itself, so each run adds exactly one subscription and
			// removes it.
			ExternalParameterHandler.Instance.TaskFinished += FinishTask;
			ExternalParameterHandler.ExternalEvent.Raise();
		}
	}

	private void FinishTask()
	{
		_viewModel.ParentModel.LockButtonsWhenGettingInfo(false);
		// AssociateFamilyParameters maps a key to the family parameters created for it. Each one
		// is added as an option to every nested parameter whose name contains "key:name". For
		// example, key A and name W would match a parameter named "A:W".
		foreach (var associatedParameter in ExternalParameterHandler.Instance.AssociateFamilyParameters)
		{
			foreach (var associateFamilyParameter in associatedParameter.Value)
			{
				foreach (var nestedFamilyEntity in _nestedFamilies)
				{
					var relatedNestedParameters = nestedFamilyEntity.NestedElementParameters;
					foreach (var nestedFamilyParameter in relatedNestedParameters
							 .Where(x => x.ParameterName.Contains(associatedParameter.Key + ":" + associateFamilyParameter.ParameterName)))
					{
						nestedFamilyParameter.FamilyParameterValues.Add(associateFamilyParameter);
					}
				}
			}
		}

		ExternalParameterHandler.Instance.TaskFinished -= FinishTask;

		// The rebuild clears ticks and re-merges rows, so the new options appear in the grid.
		RefreshNestedParameterGrid();
	}

	public void UpdateStatus()
	{
		_viewModel.UpdateStatus(cbShowReadonlyParameters.IsChecked ?? false);
	}

	private void CheckBoxAll_Checked(object sender, RoutedEventArgs e)
	{
		// Items holds the grid's current view, and each family's flag is changed before a single
		// rebuild.
		foreach (NestedFamily nestedFamilyType in familiesGrid.Items)
		{
			nestedFamilyType.IsChecked = true;
		}

		RefreshNestedParameterGrid();
	}

	private void CheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
	{
		foreach (NestedFamily nestedFamilyType in familiesGrid.Items)
		{
			nestedFamilyType.IsChecked = false;
		}

		RefreshNestedParameterGrid();
	}

	/// <summary>
	/// The clicked box's value is applied to all highlighted rows, so a multi-row selection toggles
	/// together before the grid rebuilds.
	/// </summary>
	private void CheckBox_Click(object sender, RoutedEventArgs e)
	{
		if (sender is CheckBox checkBoxDataGrid)
		{
			foreach (NestedFamily nestedFamilyType in familiesGrid.SelectedItems)
			{
				nestedFamilyType.IsChecked = checkBoxDataGrid.IsChecked == true;
			}

			RefreshNestedParameterGrid();
		}
	}

	private void UserControl_Loaded(object sender, RoutedEventArgs e)
	{
		ControlHelper.HideEditButton(Window.GetWindow(this));
		parametersGrid.CanUserSortColumns = false;
	}
}
