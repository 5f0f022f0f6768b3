/*
 * View model contracts for the sheet dialogs. ISheetItemsSource supplies the items to handle, plus
 * field separator and custom field settings and the commands that add them. Derived contracts add
 * a parameter scope, a counter start, a view list, or template and placeholder selection. The
 * dialog contracts expose Initialize methods that take the sheet and placeholder lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.ViewModels;

namespace Support
{
	internal interface ISheetItemsSource<G>
	{
		/// <summary>
		/// The only settable member of this contract; every other member is get-only here.
		/// </summary>
		IList<G> ItemsToHandle { get; set; }

		string SourceLabel { get; }

		string DefaultFieldSeparator { get; }

		string CustomFieldSeparator { get; }

		string CustomField { get; }

		bool DefaultSeparatorChecked { get; }

		ICommand AddCustomSeparatorCmd { get; }

		ICommand AddCustomFieldCmd { get; }
	}

	internal interface IParametersScopeProvider<G> : ISheetItemsSource<G> where G : ISheetModel
	{
		ParametersScope Scope { get; }
	}

	internal interface ICounterSheetViewModel<G> : IParametersScopeProvider<G>, ISheetItemsSource<G> where G : ISheetModel
	{
		/// <summary>
		/// The starting number is held as a string, so it must be parsed before use as a number.
		/// </summary>
		string CounterStartingNumber { get; }

		ICommand AddCounterCmd { get; }
	}

	internal interface IViewManagerViewModel : ISheetItemsSource<ViewManagerView>
	{
		List<ViewManagerView> AllViews { get; set; }
	}

	internal interface ISheetTemplateCreationViewModel : ICommonViewModel
	{
		ICreateFromTemplateViewModel<PlaceholderSheet> FromTemplateControlViewModel { get; }

		void Initialize(IList<PlaceholderSheet> placeholderSheets, PlaceholderSheet selectedSheet);
	}

	internal interface ISheetCreationDialogViewModel
	{
		int SelectedTabIndex { get; }

		ICreateFromTemplateViewModel<SheetInfo> FromTemplateControlViewModel { get; }

		ISheetSelectionViewModel FromPlaceholdersControlViewModel { get; }

		void Initialize(IList<SheetInfo> sheetsInfo, IList<PlaceholderSheet> placeholderSheets, SheetInfo selectedSheet);
	}

	internal interface ISheetSelectionViewModel : ICommonViewModel
	{
		/// <summary>
		/// Nullable, so it can hold a third state besides all checked and all unchecked.
		/// </summary>
		bool? AllItemsChecked { get; }

		/// <summary>
		/// A non-generic IList, matching the type of WPF's DataGrid SelectedItems.
		/// </summary>
		IList SelectedItems { get; }

		IList<SheetInfo> SheetInfoList { get; }

		/// <summary>
		/// A collection view over the creation options, so WPF can sort, group or filter them.
		/// </summary>
		ICollectionView CreateOptionsCollection { get; }

		ICommand ChangeCheckStateCmd { get; }

		ICommand ChangeAllCheckStateCmd { get; }

		ICommand ChangeAllTemplateSheetCmd { get; }

		ICommand ChangeTemplateSheetCmd { get; }

		ICommand ChangePopulateViewsCmd { get; }

		ICommand ChangeIncludeSchedulesCmd { get; }

		ICommand ChangeIncludeLegendsCmd { get; }

		/// <summary>
		/// Unlike the creation dialog's Initialize, this one takes no selected sheet.
		/// </summary>
		void Initialize(IList<SheetInfo> sheetsInfo, IList<PlaceholderSheet> placeholderSheets);
	}
}
