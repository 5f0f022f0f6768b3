/*
 * Pushes parameter values onto families in the active Revit document, driven from a WPF screen.
 * The constructor loads the families once and attaches filter predicates to the default collection
 * views, so each later Refresh re-runs those predicates. RaiseExternalEvent chooses the checked
 * families and a parameter source by mode, and ModifedFamily loads the shared
 * App.TransformParameterHandler and raises its external event. Progress and completion come back
 * through ProgressChanged and TaskFinished, which marshal onto the window dispatcher and drive
 * ParentModel's progress bar and status text. StatusLabel and ParentModel are dereferenced without
 * null checks, so both must be assigned before status updates or a modify run.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.CustomDataGrid;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.UI.UserControls;
using AlneNex.One.UIBehaviours.Extensions;

using Support;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlneNex.One.ParaManager.ViewModels
{
	public partial class TransferParameterModel : FamilyParameterModel
	{
		/// <summary>
		/// Families are read from App.ActiveDocument only here, so the list does not follow later
		/// model changes. Setting TransformType to Family also sets the family-type search
		/// watermark.
		/// </summary>
		private TransferParameterModel(Window window, List<ParameterInfo> parameters) : base(window)
		{
			SkipValueParam = true;
			FamiliesByInstance = [];
			foreach (var info in ParameterFilters.GetFamiliesByParameters(App.ActiveDocument, parameters))
			{
				FamiliesByInstance.Add(info);
			}
			ModifyInstance = new ModifyInfo();
			TransformType = TransformSearch.Family;
			CollectionViewSource.GetDefaultView(Parameters).Filter = SearchTextFilter;
			CollectionViewSource.GetDefaultView(FamiliesByInstance).Filter = SearchFamilyTextFilter;
		}

		/// <summary>
		/// Private constructor plus factory: instances are created only through Create.
		/// </summary>
		internal static TransferParameterModel Create(Window window, List<ParameterInfo> parameters)
		{
			return new(window, parameters);
		}

		private ParameterBaseModel _parentModel;
		public ParameterBaseModel ParentModel { get => _parentModel; set => _parentModel = value; }
		private TextBlock _statusLabel;
		/// <summary>
		/// True means transfer mode, where the values come from SourceFamily's parameters. False
		/// means the Parameters list is used instead.
		/// </summary>
		private bool _isTransfer = true;
		/// <summary>
		/// True means the next isolate command isolates the selection, false means it cancels an
		/// active isolation. MenuContextOpening sets it from the view state and ChangeMenuLabel
		/// flips it after each isolate run.
		/// </summary>
		private bool _enableIsolate = true;
		private string? _isolateMenuItemLabel;
		private bool _hideUnchecked;
		private string _watermark = App.ResourceHelper.SearchFamilyTypeText;
		private ObservableCollection<FamilyInfo> _exchangeFamilyParameters;
		private FamilyInfo _sourceFamily;
		private ModifyInfo _modifyInstance;
		private TransformSearch _transformType;
		private IList<FamilyInfo>? _selectedFamilyItems;
		private string _searchText = "";
		public TextBlock StatusLabel { get => _statusLabel; set => _statusLabel = value; }
		public string IsolateMenuItemLabel { get => _isolateMenuItemLabel; set { _isolateMenuItemLabel = value; this.OnPropertyChanged(() => IsolateMenuItemLabel); } }
		/// <summary>
		/// Writes are ignored while IsWorking, so the mode cannot change during a run. The setter
		/// raises no change notification.
		/// </summary>
		public bool IsTransfer
		{
			get => _isTransfer;
			set
			{
				if (IsWorking)
				{
					return;
				}
				_isTransfer = value;
			}
		}

		public ObservableCollection<FamilyInfo> ExchangeFamilyParameters { get => _exchangeFamilyParameters; set => _exchangeFamilyParameters = value; }
		public FamilyInfo SourceFamily { get => _sourceFamily; set { _sourceFamily = value; this.OnPropertyChanged("SourceFamily"); } }
		public ModifyInfo ModifyInstance { get => _modifyInstance; set => _modifyInstance = value; }
		/// <summary>
		/// The watermark follows the mode: Family shows the family-type search text, and any other
		/// value shows the parameter search text.
		/// </summary>
		public TransformSearch TransformType { get => _transformType; set { _transformType = value; if (_transformType == TransformSearch.Family) { Watermark = App.ResourceHelper.SearchFamilyTypeText; } else { Watermark = App.ResourceHelper.SearchParameterText; } this.OnPropertyChanged("TransformType"); } }
		public IList<FamilyInfo>? SelectedFamilyItems
		{
			get => _selectedFamilyItems; set { _selectedFamilyItems = value; this.OnPropertyChanged("SelectedFamilyItems"); }
		}
		public string SearchText { get => _searchText; set { _searchText = value; this.OnPropertyChanged("SearchText"); } }

		public bool HideUnchecked
		{
			get => _hideUnchecked; set
			{
				_hideUnchecked = value;
				this.OnPropertyChanged(() => HideUnchecked);
			}
		}

		public string Watermark { get => _watermark; set { _watermark = value; this.OnPropertyChanged("Watermark"); } }
		/// <summary>
		/// Each get builds a new CommandBase, with FireTask passed as the second argument.
		/// </summary>
		public CommandBase AddCommand => new CommandBase(AddParameterMetadata, FireTask);
		public CommandBase ClearCommand => new CommandBase(ResetParameters, FireTask);
		public CommandBase ModifyCommand => new CommandBase(Modify, FireTask);

		private void AddParameterMetadata()
		{
			var parameter = GetParameterInfo();
		}
		/// <summary>
		/// Every parameter goes back to its initial value and is marked ToCreate, then the status
		/// is rebuilt.
		/// </summary>
		private void ResetParameters()
		{
			if (Parameters != null)
			{
				Parameters.ToList().ForEach(p => p.CurrentValue = p.InitialValue);
				foreach (var parameter in Parameters)
				{
					parameter.CurrentValue = parameter.InitialValue;
					parameter.NeedsUpdate = UpdateStates.ToCreate;
				}

				UpdateStatus();
			}
		}

		/// <summary>
		/// Refreshes only the view that the current TransformType searches, so typing filters
		/// either families or parameters, never both.
		/// </summary>
		[BindableMethod("OnSearchTextChanged")]
		public override void OnSearchTextChanged()
		{
			try
			{
				OwnerWindow.Cursor = Cursors.Wait;
				if (this.TransformType == TransformSearch.Parameter)
				{
					CollectionViewSource.GetDefaultView(Parameters).Refresh();
				}
				else if (this.TransformType == TransformSearch.Family)
				{
					CollectionViewSource.GetDefaultView(FamiliesByInstance).Refresh();
				}
			}
			catch (Exception ex)
			{
				GetLogger().Error(ex);
			}
		}

		/// <summary>
		/// Maps SourceType ticks to a combo index. With items 1 and 2 both ticked, item 0 is ticked
		/// and index 0 selected. With only item 2 ticked, index 2 is selected. With neither ticked,
		/// item 0 is unticked and index 0 selected.
		/// </summary>
		[BindableMethod("OnTypeDropDownClosed")]
		public void OnTypeDropDownClosed(ComboBox cmb)
		{
			if (Parameters != null)
			{
				OwnerWindow.Cursor = Cursors.Wait;
				if (SourceType[1].IsChecked && SourceType[2].IsChecked)
				{
					SourceType[0].IsChecked = true;
					cmb.SelectedIndex = 0;
				}
				else if (SourceType[1].IsChecked)
				{
					cmb.SelectedIndex = 1;
				}
				else if (SourceType[2].IsChecked)
				{
					cmb.SelectedIndex = 2;
				}
				else
				{
					SourceType[0].IsChecked = false;
					cmb.SelectedIndex = 0;
				}

				if (Parameters.Count > 0)
				{
					CollectionViewSource.GetDefaultView(Parameters).Refresh();
				}
			}
		}


		/// <summary>
		/// Both views are refreshed because HideUnchecked is read by both filter predicates.
		/// </summary>
		[BindableMethod("OnHideUnCheckedClick")]
		public override void OnHideUnCheckedClick()
		{
			try
			{
				OwnerWindow.Cursor = Cursors.Wait;

				CollectionViewSource.GetDefaultView(Parameters).Refresh();
				CollectionViewSource.GetDefaultView(FamiliesByInstance).Refresh();
			}
			catch (Exception ex)
			{
				GetLogger().Error(ex);
			}

		}
		/// <summary>
		/// Search text applies only in Parameter mode. Otherwise an empty string is passed, so text
		/// typed for families never narrows the parameter list.
		/// </summary>
		public bool SearchTextFilter(object o)
		{
			ParameterInfo parameter = (ParameterInfo)o;
			var typeString = "";
			if (TransformType == TransformSearch.Parameter)
			{
				typeString = SearchText;
			}

			return this.FilterParameters(parameter, typeString, HideUnchecked);
		}
		/// <summary>
		/// A blank search matches everything. Example: Family mode, text "Door", HideUnchecked on,
		/// unchecked family "Door A": the name matches, then the hide rule returns false.
		/// </summary>
		public bool SearchFamilyTextFilter(object o)
		{
			var result = true;
			var item = ((FamilyInfo)o);
			var searchText = SearchText;
			if (TransformType == TransformSearch.Family)
			{
				if (!searchText.IsNullOrWhiteSpace())
				{
					result = item.FamilyName.ContainsWithStringComparison(searchText);
				}
			}
			if (result)
			{
				if (HideUnchecked)
				{
					if (!item.IsChecked)
					{
						result = false;
					}
				}
			}

			// Stores the filter result on the item. SetAllFamiliesStatus relies on it to act only
			// on rows currently shown.
			item.IsVisible = result;
			return result;
		}

		/// <summary>
		/// Switching lists clears the search text, so text typed for parameters is not reapplied as
		/// a family filter.
		/// </summary>
		[BindableMethod("OnFamiliesSelectionChanged")]
		public void OnFamiliesSelectionChanged()
		{
			LastFocusedControl = FocusedControl.Families;
			if (this.TransformType == TransformSearch.Parameter)
			{
				this.SearchText = string.Empty;
			}
			this.TransformType = TransformSearch.Family;
		}

		/// <summary>
		/// Mirror of OnFamiliesSelectionChanged: the text is cleared only when the mode actually
		/// changes.
		/// </summary>
		[BindableMethod("OnParametersSelectionChanged")]
		public void OnParametersSelectionChanged()
		{
			LastFocusedControl = FocusedControl.Parameters;
			if (this.TransformType == TransformSearch.Family)
			{
				this.SearchText = string.Empty;
			}
			this.TransformType = TransformSearch.Parameter;

		}
		/// <summary>
		/// Only families that passed the last filter pass change state, so "check all" after a
		/// search affects just the shown rows.
		/// </summary>
		[BindableMethod("SetAllFamiliesStatus")]
		public void SetAllFamiliesStatus(bool isChecked)
		{
			var visibleFamilies = FamiliesByInstance.Where(f =>
			f.IsVisible
			);
			foreach (var item in visibleFamilies)
			{
				item.SetAndNotify(isChecked);
			}

			UpdateStatus();
		}

		/// <summary>
		/// Applies the tick to every highlighted row. The status is rebuilt even when nothing is
		/// selected.
		/// </summary>
		[BindableMethod("SetSelectedFamilyStatus")]
		public void SetSelectedFamilyStatus(bool isChecked)
		{
			IList<FamilyInfo>? selected = SelectedFamilyItems;
			if (selected is not null && selected.Count > 0)
			{
				foreach (var family in SelectedFamilyItems)
				{
					family.SetAndNotify(isChecked);
				}
			}

			UpdateStatus();
		}
		/// <summary>
		/// The base filter always runs with hiding off. When hideExisting is true, the checked
		/// state replaces its result, so the visibility of a row then depends on IsChecked alone.
		/// </summary>
		public override bool FilterParameters(ParameterInfo parameterInfo, string searchText, bool hideExisting)
		{
			var filteredItem = base.FilterParameters(parameterInfo, searchText, false);
			if (hideExisting)
			{
				filteredItem = parameterInfo.IsChecked;
			}

			return filteredItem;
		}

		/// <summary>
		/// Passes the checked families and the whole Parameters list. ModifedFamily keeps only the
		/// checked parameters.
		/// </summary>
		private void Modify()
		{
			ModifedFamily(FamiliesByInstance.Where(f => f.IsChecked).ToList(), Parameters.ToList());
			UpdateStatus();
		}

		/// <summary>
		/// The confirmation appears only when there are parameters. Answering No leaves the values
		/// unchanged.
		/// </summary>
		public void Clear()
		{
			if (Parameters.Count > 0)
			{
				MessageBoxResult result = MessageBox.Show(LS_ParaManager_ViewModels_Parameters_TransferParameterModel.mb_are_you_sure, LS_ParaManager_ViewModels_Parameters_TransferParameterModel.mb_title_are_you_sure, MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (result == MessageBoxResult.Yes)
				{
					Parameters.ToList().ForEach(p => p.Value = string.Empty);
				}
			}
		}

		/// <summary>
		/// Only checked families are sent. In transfer mode SourceFamily supplies both the
		/// parameters and the source argument, so it must be non-null. Otherwise Parameters is used
		/// and no source is given.
		/// </summary>
		public override void RaiseExternalEvent()
		{
			if (FamiliesByInstance.Count > 0)
			{
				if (IsTransfer)
				{
					ModifedFamily(FamiliesByInstance.Where(f => f.IsChecked).ToList(), SourceFamily.Parameters.ToList(), SourceFamily);
				}
				else
				{
					ModifedFamily(FamiliesByInstance.Where(f => f.IsChecked).ToList(), Parameters.ToList());
				}
			}
		}

		/// <summary>
		/// Needs at least one family and one checked parameter, and shows a message otherwise.
		/// Events are subscribed before Raise so early progress is not missed. Raise only queues
		/// the request, and the handler properties are shared App state that the queued work reads
		/// later.
		/// </summary>
		private void ModifedFamily(List<FamilyInfo> families, List<ParameterInfo> parameters, FamilyInfo familyTarget = null)
		{
			if (families.Count > 0)
			{
				var checkedParameters = parameters.Where(p => p.IsChecked).ToList();
				if (checkedParameters.Count > 0)
				{
					ParentModel.IsProgressBarVisible = true;
					AddEvent();
					App.TransformParameterHandler.Families = families;
					App.TransformParameterHandler.SourceFamily = familyTarget;
					App.TransformParameterHandler.Parameters = checkedParameters;
					App.TransformParameterExternal.Raise();
				}
				else
				{
					AlertService.ShowNoSelectionMessage(LS_ParaManager_ViewModels_Parameters_TransferParameterModel.mb_parameter_not_selected);
				}
			}
			else
			{
				AlertService.ShowNoSelectionMessage(LS_ParaManager_ViewModels_Parameters_TransferParameterModel.mb_parameter_or_family_not_selected_m2);
			}
		}

		/// <summary>
		/// Paired with RemoveEvent in TaskFinished, so each run adds and removes exactly one
		/// subscription.
		/// </summary>
		public override void AddEvent()
		{
			App.TransformParameterHandler.ProgressChanged += ProgressChanged;
			App.TransformParameterHandler.TaskFinished += TaskFinished;
		}

		public override void RemoveEvent()
		{
			App.TransformParameterHandler.ProgressChanged -= ProgressChanged;
			App.TransformParameterHandler.TaskFinished -= TaskFinished;
		}

		/// <summary>
		/// The first Invoke updates the status on the UI thread. The empty Invoke at Background
		/// priority waits until higher-priority work such as rendering has run, which lets the
		/// progress bar repaint during a long run.
		/// </summary>
		public void ProgressChanged(int percent, string familyName, string typeName, string parameterName, UpdateStates state)
		{
			OwnerWindow.Dispatcher.Invoke(() => SetStatusBarMessage(percent, familyName, typeName, parameterName, state));
			OwnerWindow.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
		}

		/// <summary>
		/// In transfer mode the source parameters are unticked and restored to their initial
		/// values, so a second run starts clean. Unsubscribing last keeps a later run from calling
		/// this twice.
		/// </summary>
		public override void TaskFinished()
		{
			if (IsTransfer)
			{
				foreach (var parameter in SourceFamily.Parameters)
				{
					parameter.SetAndNotify(false);
					parameter.CurrentValue = parameter.InitialValue;
				}
			}
			ParentModel.IsProgressBarVisible = false;
			OwnerWindow.Dispatcher.Invoke(() => SetStatusBarMessage());
			OwnerWindow.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
			RemoveEvent();
		}
		#region Interface Implemented Methods

		/// <summary>
		/// ProgressValue always updates, but only ToCreate and UpdateType produce text. Example:
		/// percent 40 with ToCreate gives "&lt;Updated&gt; 40% - Wall A &lt;Family&gt; Height".
		/// </summary>
		private void SetStatusBarMessage(int percent, string familyName, string typeName, string parameterName, UpdateStates state)
		{
			ParentModel.ProgressValue = percent;
			switch (state)
			{
				case UpdateStates.ToCreate:
					ParentModel.StatusText = $"{Resources.ParaManagerResources.TransferParameterModel_Updated} {percent}% - {familyName} {Resources.ParaManagerResources.TransferParameterModel_Family} {parameterName}";
					break;
				case UpdateStates.UpdateType:
					ParentModel.StatusText = $"{Resources.ParaManagerResources.TransferParameterModel_Updated} {percent}% - {familyName} {typeName} {Resources.ParaManagerResources.TransferParameterModel_Type} {parameterName}";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Shows 100% and then immediately resets to 0%, hiding the bar. The visible end state is
		/// 0% with the rebuilt status.
		/// </summary>
		private void SetStatusBarMessage()
		{
			ParentModel.ProgressValue = 100;
			ParentModel.StatusText = Resources.ParaManagerResources.TransferParameterModel_Updated + " 100%";
			ParentModel.IsProgressBarVisible = false;
			ParentModel.ProgressValue = 0;
			ParentModel.StatusText = Resources.ParaManagerResources.TransferParameterModel_Updated + " 0%";
			UpdateStatus();
		}
		#endregion Interface Implemented Methods

		#region Context Menu Methods

		/// <summary>
		/// Copies the grid's current row, not every highlighted row, and needs at least one
		/// selected item.
		/// </summary>
		[BindableMethod("CopyFamilyName")]
		public void CopyFamilyName(object sender)
		{
			if (SelectedFamilyItems is null || SelectedFamilyItems.Count < 1) return;

			var grid = (CustomDataGrid.CustomDataGrid)sender;
			if (grid == null) return;

			FamilyInfo family = (FamilyInfo)grid.SelectedItem;
			if (family == null) return;

			System.Windows.Clipboard.SetText(family.FamilyName);
		}

		/// <summary>
		/// AddMissingValue runs on the selection before the FamilyId values are read. Instances are
		/// matched by the Id.Value of their symbol's family, and the Revit selection is replaced
		/// only when at least one instance matches.
		/// </summary>
		[BindableMethod("SelectAllInstances")]
		public void SelectAllInstances()
		{
			if (SelectedFamilyItems is not null && SelectedFamilyItems.Count > 0)
			{
				SelectedFamilyItems.AddMissingValue(App.ActiveDocument);
				var familyIds = SelectedFamilyItems.Select(f => f.FamilyId).ToList();
				ICollection<ElementId> fis = new FilteredElementCollector(App.ActiveDocument)
					.OfClass(typeof(FamilyInstance))
					.ToElements()
					.Cast<FamilyInstance>()
					.Where(f => f != null
					&& f.Symbol != null
					&& f.Symbol.Family != null
					&& familyIds.Contains(f.Symbol.Family.Id.Value))
					.Select(f => f.Id).ToList();
				if (fis.Any())
				{
					App.UiDocument.Selection.SetElementIds(fis);
				}
			}
		}

		/// <summary>
		/// Marking the event handled suppresses the menu when nothing is selected. Otherwise the
		/// label and _enableIsolate follow the active view's temporary hide/isolate state.
		/// </summary>
		[BindableMethod("MenuContextOpening")]
		public void MenuContextOpening(ContextMenuEventArgs e)
		{
			if (SelectedFamilyItems is null || SelectedFamilyItems.Count == 0)
			{
				e.Handled = true;
				return;
			}

			try
			{
				if (App.ActiveDocument.ActiveView.IsTemporaryHideIsolateActive())
				{
					IsolateMenuItemLabel = LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_cancel_isolate_element;
					_enableIsolate = false;
				}
				else
				{
					IsolateMenuItemLabel = LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_isolate_element;
					_enableIsolate = true;
				}
			}
			catch (Exception ex)
			{
				GetLogger().Error(ex);
			}

		}

		/// <summary>
		/// Each call installs a new handler on the shared isolation event. The isolate branch
		/// passes the instances of the selected families, and the cancel branch passes no ids.
		/// </summary>
		[BindableMethod("IsolateHighlightedItems")]
		public void IsolateHighlightedItems()
		{
			GetLogger().Enter();
			if (_enableIsolate)
			{
				SelectedFamilyItems.AddMissingValue(App.ActiveDocument);
				var familyIds = SelectedFamilyItems.Select(f => f.FamilyId).ToList();
				ICollection<ElementId> select = new FilteredElementCollector(App.ActiveDocument)
				.OfClass(typeof(FamilyInstance))
				.ToElements()
				.Cast<FamilyInstance>()
				.Where(f => f != null
				 && f.Symbol != null
				 && f.Symbol.Family != null
				 && familyIds.Contains(f.Symbol.Family.Id.Value)
				)
				.Select(f => f.Id).ToList();
				var handler = new TempIsolateExternalEvent();
				handler.lstEles = select.ToList();
				handler.isIsolate = true;
				// ChangeMenuLabel runs only when the handler reports completion, so the label
				// flips after the view actually changes.
				handler.TaskFinished += ChangeMenuLabel;
				App.IsolationExternalEventHandler.SetHandler(handler);
				App.IsolationExternal.Raise();
			}
			else
			{
				var handler = new TempIsolateExternalEvent();
				handler.isIsolate = false;
				handler.TaskFinished += ChangeMenuLabel;
				App.IsolationExternalEventHandler.SetHandler(handler);
				App.IsolationExternal.Raise();
			}
			GetLogger().Exit();
		}

		/// <summary>
		/// Flips the flag and shows the label for the opposite action next time.
		/// </summary>
		private void ChangeMenuLabel()
		{
			_enableIsolate = !_enableIsolate;
			if (_enableIsolate)
			{
				IsolateMenuItemLabel = LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_isolate_element;
			}
			else
			{
				IsolateMenuItemLabel = LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_cancel_isolate_element;
			}
		}

		#endregion Context Menu Methods

		/// <summary>
		/// Transfer mode writes to StatusLabel, while the other mode writes to the parent's status
		/// bar.
		/// </summary>
		public override void UpdateStatus()
		{
			if (IsTransfer)
			{
				UpdateStatusTransferTab();
			}
			else
			{
				UpdateStatusFamiliesTab();
			}
		}

		public void UpdateStatusTransferTab()
		{
			// Setting Text clears the existing inlines, so repeated calls rebuild the label
			// instead of appending to it.
			StatusLabel.Text = "";
			if (SourceFamily != null)
			{
				if (SourceFamily.Parameters.Count > 0)
				{
					// Example: 3 ticked parameters on "Wall A" with 2 checked families gives "3
					// <changed> Wall A <in 2 families>". When any value differs from its initial
					// value, the families-selected suffix is added.
					var changedCount = SourceFamily.Parameters.Count(p => p.IsChecked);
					var checkedFamily = FamiliesByInstance.Count(f => f.IsChecked);
					if (SourceFamily.Parameters.Any(p => p.CurrentValue != p.InitialValue))
					{
						StatusLabel.Inlines.Add($"{changedCount} " + " " + LS_ParaManager_ViewModels_Parameters_TransferParameterModel.status_elements_changed);
						StatusLabel.Inlines.Add(new Bold(new Run(" " + SourceFamily.FamilyName + " ")));
						StatusLabel.Inlines.Add(string.Format(LS_ParaManager_ViewModels_Parameters_TransferParameterModel.status_in_families, checkedFamily) + " | " + Resources.ParaManagerResources.TransferParameterModel_Families_selected);
					}
					else
					{
						StatusLabel.Inlines.Add($"{changedCount} " + LS_ParaManager_ViewModels_Parameters_TransferParameterModel.status_elements_changed);
						StatusLabel.Inlines.Add(new Bold(new Run(" " + SourceFamily.FamilyName + " ")));
						StatusLabel.Inlines.Add(string.Format(LS_ParaManager_ViewModels_Parameters_TransferParameterModel.status_in_families, checkedFamily));
					}
				}
				else
				{
					StatusLabel.Inlines.Add(new Bold(new Run(" " + SourceFamily.FamilyName + " ")));
					StatusLabel.Inlines.Add(Resources.ParaManagerResources.TransferParameterModel_ParamColon);
				}
			}
			else
			{
				StatusLabel.Text = Resources.ParaManagerResources.TransferParameterModel_ChooseValue;
			}
		}

		/// <summary>
		/// Counts the checked parameters and families and formats them into the parent's status bar
		/// message.
		/// </summary>
		public void UpdateStatusFamiliesTab()
		{
			var paramCount = Parameters.Count(p => p.IsChecked);
			var familyCount = FamiliesByInstance.Count(f => f.IsChecked);
			string message = string.Format(LS_ParaManager_ViewModels_Parameters_TransferParameterModel.status_text, paramCount, familyCount);
			ParentModel.SetStatusBarMessage(message);
		}
	}
}
