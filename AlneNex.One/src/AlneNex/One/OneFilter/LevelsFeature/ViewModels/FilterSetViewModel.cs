/*
 * Manages groups of filter conditions. Each group is a FilterSetUI control inside one shared
 * StackPanel, and each group owns a FilterScheme that holds a logical condition and parameter
 * values. Static lists track every group control and condition view model, so all instances share
 * the same parent panel and item list. CreateFilterSetUi adds a group. RebuildFilterSets restores
 * groups from saved schemes and reuses the first control. CollectSchemes reads the panel back into
 * schemes in display order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.LevelsFeature.UI.Windows;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.Enums;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Enums;
using System.Windows.Controls;
using Support;

namespace AlneNex.One.OneFilter.LevelsFeature.ViewModels
{
	public class FilterSetViewModel : ModelBase
	{

		private bool sIsEnableRemove;
		private int sSelectedCondition;
		/// <summary>
		/// These static fields are shared by every instance, so each constructor call overwrites
		/// the parent panel and item list for all groups.
		/// </summary>
		private static StackPanel sParentControl;
		private static List<FilterSetUI> sUIControlExpand = new List<FilterSetUI>();
		private static List<string> sSelectedCustomItems;
		private FilterSetUI sFilterSetUIs;
		private FilterScheme sFilterScheme;
		private static List<ConditionSetViewModel> sAllConditionSetViewModel = new List<ConditionSetViewModel>();

		public FilterSetViewModel(FilterSetUI filterSet, List<string> items, StackPanel stackPanel)
		{
			FilterSetUIs = filterSet;
			SelectedCustomItems = items;
			MParentControl = stackPanel;
			this.IsEnableRemove = FilterSetUIs.IsRemoveEnable;
			this.FilterScheme = new FilterScheme();
			// SelectedCondition is still 0 here, so a new scheme starts with the LogicalConditions
			// value cast from 0.
			this.FilterScheme.LogicalCondition = (LogicalConditions)this.SelectedCondition;
			// Every new group empties the shared condition view model list.
			AllConditionSetViewModel.Clear();
		}
		public CommandBase Set
		{
			get
			{
				return new CommandBase(AddFilterSet);
			}
		}
		public CommandBase Remove
		{
			get
			{
				return new CommandBase(RemoveOperation);
			}
		}
		public CommandBase Rule
		{
			get
			{
				return new CommandBase(AddRule);
			}
		}
		public CommandBase SelectionChangeInLogicalCondition
		{
			get
			{
				return new CommandBase(ChangeLogicalCondition);
			}
		}
		private void ChangeLogicalCondition()
		{
			this.FilterScheme.LogicalCondition = (LogicalConditions)this.SelectedCondition;
		}
		internal static FilterSetUI CreateFilterSetUi(List<string> items, StackPanel stackPanel)
		{
			// Null items means starting over. The tracked controls and condition view models are
			// dropped, so the next control is treated as the first. The panel's children are left
			// in place.
			if (items == null)
			{
				if (UIControlExpand.Count != 0)
				{
					UIControlExpand.Clear();
					AllConditionSetViewModel.Clear();
				}
			}
			SelectedCustomItems = items;
			// Passes true only when a control is already tracked. For example, the first call on
			// an empty list passes false and every later call passes true.
			FilterSetUI filterSetUI = UIControlExpand.Count != 0 ? new FilterSetUI(stackPanel, true) : new FilterSetUI(stackPanel, false);
			UIControlExpand.Add(filterSetUI);
			var mFilterSetExpanderItemCount = stackPanel.Children.Add(filterSetUI);
			return filterSetUI;
		}

		internal static void RebuildFilterSets(List<string> items, StackPanel stackPanel, List<FilterScheme> schemes)
		{
			// Afterwards only the first control remains, and schemes[0] is applied to it. This
			// needs at least one tracked control to exist.
			ClearFilterSetControls();
			if (schemes.Count == 0)
			{
				return;
			}
			ApplyScheme(schemes[0], UIControlExpand[0], false);
			// For three schemes, the first reuses the kept control and two new removable controls
			// are created for the rest.
			var schemeCount = schemes.Skip(1);
			foreach (var scheme in schemeCount)
			{
				var mFilterSet = CreateFilterSetUi(items, stackPanel);
				ApplyScheme(scheme, mFilterSet, true);
			}
			// The cast throws if a control's DataContext is not a FilterSetViewModel.
			List<FilterSetViewModel> mAll = UIControlExpand.Select(filterSet => (FilterSetViewModel)filterSet.DataContext).ToList();
			foreach (var m in mAll)
			{
				// Emptied before each group's conditions are recreated from its FilterCriteria.
				AllConditionSetViewModel.Clear();
				ConditionSetViewModel.CreateConditionSetUIs(items, m.FilterSetUIs.ConditionPanel, m.FilterScheme.FilterCriteria);
			}
		}
		private static void ApplyScheme(FilterScheme Scheme, FilterSetUI FilterSetUI, bool IsEnableRemove = true)
		{
			// If the DataContext is not a FilterSetViewModel, the scheme is skipped without any
			// error.
			FilterSetViewModel mFilterSetViewModel = FilterSetUI.DataContext as FilterSetViewModel;
			if (mFilterSetViewModel != null)
			{
				mFilterSetViewModel.SelectedCondition = (int)Scheme.LogicalCondition;
				mFilterSetViewModel.FilterScheme.FilterCriteria = Scheme.FilterCriteria;
				mFilterSetViewModel.IsEnableRemove= IsEnableRemove;
			}
		}
		private void AddFilterSet()
		{
			// Once a second group is added, this one can be removed too.
			this.IsEnableRemove= true;
			FilterSetUI mfilterset = CreateFilterSetUi(SelectedCustomItems, MParentControl);
		}
		private void RemoveOperation()
		{
			try
			{
				// The last remaining group is never removed. Otherwise this group leaves both the
				// panel and the tracking list.
				if (UIControlExpand.Count != 1)
				{
					MParentControl.Children.Remove(this.FilterSetUIs);		
					var mResult = UIControlExpand.Remove(this.FilterSetUIs);
					var mResultCion = AllConditionSetViewModel.RemoveAll(m => this.FilterSetUIs.ConditionPanel.Children.OfType<ConditionSetUI>().Any(c => ReferenceEquals(c.ConditionSetViewModels, m)));
				}
				if (UIControlExpand.Count == 1)
				{
					this.IsEnableRemove = false;
					if (UIControlExpand[0].DataContext is FilterSetViewModel mRemaining)
					{
						mRemaining.IsEnableRemove = false;
					}
				}
			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
			}
		}
		private void AddRule()
		{
			ConditionSetUI conditionSetUI = ConditionSetViewModel.CreateConditionSetUI(SelectedCustomItems, this.FilterSetUIs.ConditionPanel);
			AllConditionSetViewModel.Add(conditionSetUI.ConditionSetViewModels);
		}

		internal static List<FilterScheme> CollectSchemes()
		{
			List<FilterScheme> schemes = new List<FilterScheme>();
			// Every panel child is cast to FilterSetUI, and schemes come out in the panel's
			// display order.
			foreach (FilterSetUI mFilterSetUI in MParentControl.Children)
			{
				var scheme = new FilterScheme();
				scheme.LogicalCondition = mFilterSetUI.FilterSetViewModels.FilterScheme.LogicalCondition;
				foreach (ConditionSetUI ConditionSetUI in mFilterSetUI.ConditionPanel.Children)
				{
					scheme.FilterCriteria.Add(ConditionSetUI.ConditionSetViewModels.FilterCriterion);
				}
				// Groups with no conditions are left out, so there can be fewer schemes than
				// groups.
				if (scheme.FilterCriteria.Count!=0)
				{
					schemes.Add(scheme);
				}
			}
			return schemes;
		}
		public static StackPanel MParentControl { get => sParentControl; set => sParentControl = value; }
		public static List<FilterSetUI> UIControlExpand { get => sUIControlExpand; set => sUIControlExpand = value; }
		public static List<string> SelectedCustomItems { get => sSelectedCustomItems; set => sSelectedCustomItems = value; }
		/// <summary>
		/// Raises OnPropertyChanged so that anything bound to this value refreshes.
		/// </summary>
		public bool IsEnableRemove { get => sIsEnableRemove; set { sIsEnableRemove = value; OnPropertyChanged(nameof(IsEnableRemove)); } }
		public FilterSetUI FilterSetUIs { get => sFilterSetUIs; set => sFilterSetUIs = value; }
		public FilterScheme FilterScheme { get => sFilterScheme; set => sFilterScheme = value; }
		public static List<ConditionSetViewModel> AllConditionSetViewModel { get => sAllConditionSetViewModel; set => sAllConditionSetViewModel = value; }
		public int SelectedCondition { get => sSelectedCondition; set { sSelectedCondition = value; OnPropertyChanged(nameof(SelectedCondition)); } }

		internal static void ClearFilterSetControls()
		{
			// First clears the conditions of every group, including the first. Then removes all
			// groups but the first from the list and the panel. On an empty list, RemoveRange gets
			// a count of -1 and throws.
			for (int i = 0; i < UIControlExpand.Count; i++)
			{
				UIControlExpand[i].ConditionPanel.Children.Clear();
			}
			sUIControlExpand.RemoveRange(1, UIControlExpand.Count - 1);
			MParentControl.Children.RemoveRange(1, MParentControl.Children.Count - 1);
		}
	}
}
