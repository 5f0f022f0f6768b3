/*
 * Service contracts for sheet work: collecting placeholder sheets and sheet schedules, validating
 * parameter values and columns, identifying sheets by number and collection, handling grid cell
 * edits, creating sheets and setting their parameters, and deleting sheets one at a time or in
 * batches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Services;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Core.Helpers;
using AlneNex.One.SheetGen.Helpers.Excel;
using AlneNex.One.SheetGen.Models;

namespace Support
{
	internal interface IPlaceholderSheetSource
	{
		IEnumerable<PlaceholderSheet> CollectPlaceholderSheets();

		IEnumerable<ScheduleForParameters> CollectSheetSchedules();

		IEnumerable<SelectionParameter> GetSheetParametersFromSheetSchedule(long scheduleId, bool usePlaceholderParameters = false);
	}

	internal interface IValueValidator
	{
		/// <summary>
		/// Warnings are appended to a collection owned by the caller, so one list can gather the
		/// reports from many values.
		/// </summary>
		bool ValidateValue(ParameterModel parameter, string value, ICollection<WarningReport> reports);

		/// <summary>
		/// A column check yields at most one report, through the out parameter.
		/// </summary>
		bool ValidateColumn(ColumnInfo column, out WarningReport report);
	}

	internal interface ISheetIdentity
	{
		string SheetNumber { get; }

		string SheetCollection { get; }
	}

	/// <summary>
	/// Adds the sheet's id and a target number and collection beside the inherited current ones.
	/// </summary>
	internal interface ITargetSheetIdentity : ISheetIdentity
	{
		long SheetId { get; }

		string TargetSheetNumber { get; }

		string TargetSheetCollection { get; }
	}

	internal interface ISheetCellEditHandler<T> where T : ISheetModel
	{
		/// <summary>
		/// The sheet provider is a function, so the full sheet list is gathered only if the handler
		/// invokes it.
		/// </summary>
		EditValidationResult HandleCellEdit(DataGrid dataGrid, DataGridCellEditEndingEventArgs eventArgs, Func<IEnumerable<ISheetModel>> allSheetsProvider = null);
	}

	internal interface ISheetFactory<T> where T : ISheetModel
	{
		SheetCreationResult<T> Create(T sheet);

		/// <summary>
		/// Try form of Create that returns a bool and hands the result back through the out
		/// parameter.
		/// </summary>
		bool TryCreate(T sheet, out SheetCreationResult<T> result);

		void SetSheetParameters(T sheet, ViewSheet rvtSheet);
	}

	/// <summary>
	/// Adds a duplication switch and a view template setter to a factory fixed to SheetInfo.
	/// </summary>
	internal interface ISheetCreationOptions : ISheetFactory<SheetInfo>
	{
		bool UseApiSheetDuplication { get; set; }

		void SetViewTemplateUtils(ViewTemplateUtils viewTemplateUtils);
	}

	internal interface ISheetDeleter<T> where T : ISheetModel
	{
		SheetDeletionResult DeleteSheet(T sheet);

		/// <summary>
		/// Batch deletion receives a cancellation manager, so the run can check for cancellation or
		/// stop partway through.
		/// </summary>
		SheetDeletionBatchResult DeleteSheets(IEnumerable<T> sheets, ICancellationManagerService cancellationManager);
	}
}
