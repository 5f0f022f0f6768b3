/*
 * Renumbers sheets to their target numbers and moves them to their target sheet collections inside
 * one named transaction, then writes the results back onto the input models. Each public method
 * first builds a RenumberingContext through CreateData, whose callback hands AddFailedReports the
 * entries it rejects. SheetNumbering then plans which sheets need a temporary number, for example
 * when two sheets swap numbers. ApplySheetNumbers frees numbers before it assigns targets. If the
 * transaction fails, it puts the saved numbers back on the entries and reports every sheet in the
 * batch as failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;

namespace Support;

internal partial class SheetFinalRenumberingService : ISheetFinalRenumberingService
{
    private readonly ICustomLogger _logger;

    public SheetFinalRenumberingService(ICustomLogger logger)
    {
        _logger = logger;
    }
    
    /// <inheritdoc />
    public bool HasSheetNumberSwaps<TSheet>(
        Document doc,
        IList<TSheet> sheets)
        where TSheet : ISheetModel
    {
        // The callback does nothing, so entries rejected while the data is built are ignored here.
        // The result is true only when at least one sheet is renamed and the plan needs at least
        // one temporary number.
        var data = CreateData(doc, sheets, _ => { });

        return data.SheetsToRename.Count != 0
               && SheetNumbering.GetRenumberingDependencyPlan(data.SheetsToRename, data.ViewSheetsByNumber).RequiresTemporaryNumber.Count > 0;
    }
    
    public IList<FailedSheetReport> GetSheetNumberSwapFailures<TSheet>(
        Document doc,
        IList<TSheet> sheets)
        where TSheet : ISheetModel
    {
        var reports = new List<FailedSheetReport>();
        
        // The returned context is discarded; only the reports that the callback collects are used,
        // each carrying the text from Holder3610.ccre().
        CreateData(doc, sheets, data => AddFailedReports(data, Holder3610.ccre(), reports));

        return reports;
    }
    
    /// <inheritdoc />
    public void ApplySheetNumbers<TSheet>(
        Document doc,
        IList<TSheet> sheets,
        ICollection<FailedSheetReport> reports)
        where TSheet : ISheetModel
    {
        var context = CreateData(doc, sheets, dd => AddFailedReports(dd, Holder3610.ccre(), reports));

        var sheetsToRename = context.SheetsToRename;
        if(sheetsToRename.Count == 0)
            return;

        var renumbering = SheetNumbering.GetRenumberingDependencyPlan(sheetsToRename, context.ViewSheetsByNumber);

        // These are the sheets whose numbers are released first: those the plan marks for a
        // temporary number, plus those whose collection changes. Grouping by SheetId keeps the
        // first entry of each group, so plan entries win. For example, plan {A, B} and collection
        // changes {B, C} give A, B, C.
        var temporaryRenameData = renumbering.RequiresTemporaryNumber
            .Concat(sheetsToRename.Where(f => f.IsSheetCollectionChanged))
            .GroupBy(f => f.SheetId)
            .Select(f => f.First())
            .ToList();
        
        // This is a snapshot taken before the transaction. The failure path writes these values
        // back onto the entries, because CurrentNumber can be set and may change during the
        // attempt.
        var currentNumbersById = sheetsToRename.ToDictionary(f => f.SheetId, f => f.CurrentNumber);
        // The captured value is each entry's CurrentNumber before the transaction runs. On success
        // it is stored in the model's TempSheetNumberHolder.
        var temporaryNumberBySheetId = temporaryRenameData.ToDictionary(f => f.SheetId, f => f.CurrentNumber);
        // The keys come from every sheet in the document, not only those being renamed, and are
        // compared ignoring case.
        var keysToRelease = context.ViewSheetData
            .Select(SheetNumbering.GetUniqueNumberKey)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // The release step must come before the assign step. In a swap where A gets "101" and B
        // gets "100", giving A "101" while B still holds it would clash, because Revit sheet
        // numbers must be unique.
        if (doc.TryRunWithTransaction(
                "SheetGen_ApplyFinalRenumbering",
                () =>
                {
                    ReleaseSheetNumbers(doc, temporaryRenameData, keysToRelease);
                    AssignTargetSheetNumbers(doc, sheetsToRename);
                },
                ex =>
                {
                    // After a failure every renamed sheet is reported with the exception message,
                    // not only the sheet that failed.
                    foreach (var data in sheetsToRename)
                        data.CurrentNumber = currentNumbersById[data.SheetId];

                    _logger.Error(ex);
                    AddFailedReports(sheetsToRename, ex.Message, reports);
                }))
        {
            // This runs only after the transaction succeeds, so models never record a number that
            // was not applied.
            foreach (var data in sheetsToRename)
            {
                var model = data.Model;
                model.CommittedNumber = data.TargetNumber;
            }

            foreach (var data in temporaryRenameData)
            {
                var model = data.Model;
                model.TempSheetNumberHolder = temporaryNumberBySheetId[data.SheetId];
            }
        }
    }    
    
    #region Data and Validation Extractors
    
    /// <summary>
    /// This holds three views of the same entries: all sheets, sheets looked up by number, and the
    /// subset that gets a new number.
    /// </summary>
    private sealed class RenumberingContext<T>
        where T : ISheetModel
    {
        public RenumberingContext(
            List<SheetNumberEntry<T>> viewSheetData,
            IReadOnlyDictionary<string, SheetNumberEntry<T>> viewSheetsByNumber,
            List<SheetNumberEntry<T>> sheetsToRename)
        {
            ViewSheetData = viewSheetData;
            ViewSheetsByNumber = viewSheetsByNumber;
            SheetsToRename = sheetsToRename;
        }

        public List<SheetNumberEntry<T>> ViewSheetData { get; }
        public IReadOnlyDictionary<string, SheetNumberEntry<T>> ViewSheetsByNumber { get; }
        public List<SheetNumberEntry<T>> SheetsToRename { get; }
    }
    
    /// <summary>
    /// An entry pairs a document sheet with an optional input model. The current number and
    /// collection can change during renumbering, while the target values stay fixed from
    /// construction.
    /// </summary>
    private sealed class SheetNumberEntry<T> : ITargetSheetIdentity, ISheetIdentity where T : ISheetModel
    {
        private SheetNumberEntry(
            T? model,
            ViewSheet viewSheet,
            long sheetId,
            string sheetName,
            string sheetNumber,
            string? targetSheetNumber,
            string currentSheetCollection,
            string targetSheetCollection,
            ParameterModel targetSheetCollectionParameter)
        {
            Model = model;
            ViewSheet = viewSheet;
            SheetId = sheetId;
            SheetName = sheetName;
            CurrentNumber = sheetNumber;
            TargetNumber = targetSheetNumber;
            CurrentSheetCollection = currentSheetCollection;
            TargetSheetCollection = targetSheetCollection;
            TargetSheetCollectionParameter = targetSheetCollectionParameter;
        }

        public T? Model { get; }
        public ViewSheet ViewSheet { get; }
        public long SheetId { get; }
        public string SheetName { get; }
        
        /// <summary>
        /// The identity interfaces see the current number and collection, so their values follow
        /// the setters.
        /// </summary>
        public string? SheetNumber => CurrentNumber;
        public string? TargetSheetNumber => TargetNumber;
        
        public string TargetNumber { get; }
        public string? CurrentNumber { get; set; }
        
        public string SheetCollection => CurrentSheetCollection;
        public string CurrentSheetCollection { get; set; }
        public string TargetSheetCollection { get; }
        
        public ParameterModel TargetSheetCollectionParameter { get; }
        
        /// <summary>
        /// Comparison ignores case, so "Phase A" and "phase a" count as no change.
        /// </summary>
        public bool IsSheetCollectionChanged => !string.Equals(CurrentSheetCollection, TargetSheetCollection, StringComparison.OrdinalIgnoreCase);
        
        /// <summary>
        /// Returns a new entry that keeps this sheet's identity and current state, taking the
        /// target number from model.SheetNumber. The target collection comes from the model's sheet
        /// collection parameter; when the model has none, it falls back to the current collection,
        /// so no collection move is planned.
        /// </summary>
        public SheetNumberEntry<T> WithModel(T model)
        {
            var parameter = GetSheetCollectionParameter(model);
            var targetCollection = GetTargetSheetCollection(
                parameter,
                CurrentSheetCollection);
            
            return new SheetNumberEntry<T>(
                model,
                this.ViewSheet,
                this.SheetId,
                this.SheetName,
                this.CurrentNumber!,
                model.SheetNumber,
                this.CurrentSheetCollection,
                targetCollection,
                parameter);
        }
        
        /// <summary>
        /// The target number is null and the target collection equals the current one, so
        /// IsSheetCollectionChanged is false until WithModel supplies a model.
        /// </summary>
        public static SheetNumberEntry<T> FromViewSheet(ViewSheet viewSheet)
        {
            var currentCollection = GetCurrentSheetCollection(viewSheet);
            
            return new SheetNumberEntry<T>(
                default(T),
                viewSheet,
                viewSheet.Id.Value,
                viewSheet.Name,
                viewSheet.SheetNumber!,
                null,
                currentCollection,
                currentCollection,
                ParameterModel.Empty);
        }
        
        /// <summary>
        /// Picks the first parameter that is either a sheet collection selection or has the
        /// SheetCollection data type. Returns null when the model has no parameter list or no
        /// match.
        /// </summary>
        private static ParameterModel? GetSheetCollectionParameter(T sheet)
            => sheet.Parameters?
                .FirstOrDefault(p => p?.Parameter?.IsSheetCollection == true || p?.Type == ParameterDataType.SheetCollection);

        private static string GetTargetSheetCollection(
            ParameterModel? parameter,
            string fallbackCollection)
        {
            // A parameter with no string value yields an empty collection, which means moving the
            // sheet to no collection.
            return parameter == null
                ? fallbackCollection
                : GetComparableParameterValue(parameter.Value?.StringValue ?? string.Empty);
        }
        
        private static string GetCurrentSheetCollection(ViewSheet viewSheet)
        {
            // A sheet without the built-in collection parameter counts as having no collection.
            var collectionParameter = viewSheet.get_Parameter(BuiltInParameter.SHEET_COLLECTION);

            if (collectionParameter == null)
                return string.Empty;

            // For an id-based value the collection's element name is used, falling back to the
            // displayed value; an invalid id means no collection.
            if (collectionParameter.StorageType == StorageType.ElementId)
            {
                var collectionId = collectionParameter.AsElementId();

                if (collectionId == ElementId.InvalidElementId)
                    return string.Empty;

                var collectionElement = viewSheet.Document.GetElement(collectionId);

                return GetComparableParameterValue(
                        collectionElement?.Name
                        ?? collectionParameter.AsValueString());
            }

            return GetComparableParameterValue(
                collectionParameter.AsString() ?? collectionParameter.AsValueString());
        }

        /// <summary>
        /// The text "null", Labels.NotAvailable and Labels.NotDefined all become empty, so every
        /// way of showing "no collection" compares as equal.
        /// </summary>
        private static string GetComparableParameterValue(string? value)
            => string.Equals(value, "null", StringComparison.OrdinalIgnoreCase)
               || string.Equals(value, AlneNex.One.SheetGen.Labels.NotAvailable, StringComparison.OrdinalIgnoreCase)
               || string.Equals(value, AlneNex.One.SheetGen.Labels.NotDefined, StringComparison.OrdinalIgnoreCase)
                ? string.Empty
                : value ?? string.Empty;
    }

    #endregion
}
