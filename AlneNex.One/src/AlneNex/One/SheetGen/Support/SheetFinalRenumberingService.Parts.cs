/*
 * The rest of SheetFinalRenumberingService: gathering the document's sheets and pairing the input
 * rows with them, refusing through SheetNumbering (RenumberingConflictEngine) the renumberings that
 * cannot be done, and writing temporary and target numbers onto the sheets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;

namespace Support;

internal partial class SheetFinalRenumberingService
{
    private RenumberingContext<T> CreateData<T>(Document doc, IList<T> sheets, Action<List<SheetNumberEntry<T>>> onRejected)
        where T : ISheetModel
    {
        var viewSheetData = new FilteredElementCollector(doc)
            .OfClass(typeof(ViewSheet))
            .Cast<ViewSheet>()
            .Select(SheetNumberEntry<T>.FromViewSheet)
            .ToList();
        var entriesById = viewSheetData.ToDictionary(entry => entry.SheetId);

        var sheetsToRename = new List<SheetNumberEntry<T>>();
        foreach (var model in sheets.Where(s => s.SheetId > 0 && entriesById.ContainsKey(s.SheetId)))
        {
            var entry = entriesById[model.SheetId].WithModel(model);
            if (string.IsNullOrEmpty(entry.TargetNumber))
                continue;
            if (!string.Equals(entry.TargetNumber, entry.CurrentNumber, StringComparison.OrdinalIgnoreCase) || entry.IsSheetCollectionChanged)
                sheetsToRename.Add(entry);
        }

        var viewSheetsByNumber = SheetNumbering.ToSheetNumberDictionary(viewSheetData);
        var accepted = SheetNumbering.FilterConflictingItems(sheetsToRename, viewSheetsByNumber, rejected => onRejected(rejected.ToList()));
        return new RenumberingContext<T>(viewSheetData, viewSheetsByNumber, accepted);
    }

    private static void AddFailedReports<T>(IEnumerable<SheetNumberEntry<T>> entries, string message, ICollection<FailedSheetReport> reports)
        where T : ISheetModel
    {
        foreach (var entry in entries)
        {
            reports.Add(new FailedSheetReport
            {
                SheetNumber = entry.TargetNumber ?? entry.CurrentNumber,
                SheetName = entry.SheetName,
                Warning = message
            });
        }
    }

    /// <summary>
    /// Gives each sheet a number no sheet holds, so its own number is free for another.
    /// </summary>
    private static void ReleaseSheetNumbers<T>(Document doc, IEnumerable<SheetNumberEntry<T>> entries, HashSet<string> keysInUse)
        where T : ISheetModel
    {
        foreach (var entry in entries)
        {
            int attempt = 1;
            string temporary;
            do
            {
                temporary = $"{entry.CurrentNumber}~{attempt++}";
            }
            while (keysInUse.Contains(SheetNumbering.GetUniqueNumberKey(entry.CurrentSheetCollection, temporary)));

            entry.ViewSheet.SheetNumber = temporary;
            entry.CurrentNumber = temporary;
            keysInUse.Add(SheetNumbering.GetUniqueNumberKey(entry));
        }
    }

    private static void AssignTargetSheetNumbers<T>(Document doc, IEnumerable<SheetNumberEntry<T>> entries)
        where T : ISheetModel
    {
        foreach (var entry in entries)
        {
            if (entry.IsSheetCollectionChanged)
            {
                var collection = entry.ViewSheet.get_Parameter(BuiltInParameter.SHEET_COLLECTION);
                if (collection != null && !collection.IsReadOnly && collection.StorageType == StorageType.String)
                    collection.Set(entry.TargetSheetCollection);
                entry.CurrentSheetCollection = entry.TargetSheetCollection;
            }

            if (!string.Equals(entry.ViewSheet.SheetNumber, entry.TargetNumber, StringComparison.Ordinal))
                entry.ViewSheet.SheetNumber = entry.TargetNumber;
            entry.CurrentNumber = entry.TargetNumber;
        }
    }
}
