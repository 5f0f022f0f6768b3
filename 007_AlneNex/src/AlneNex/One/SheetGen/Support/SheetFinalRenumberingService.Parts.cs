/*
 * The rest of SheetFinalRenumberingService: gathering the document's sheets and pairing the input
 * rows with them, refusing the renumberings that cannot be done (two rows asking for one number, or
 * a number held by a sheet that keeps it), planning which sheets must first give up their number,
 * and writing temporary and target numbers onto the sheets. Numbers are compared within their sheet
 * collection and ignoring case.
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

        var renamedIds = sheetsToRename.Select(entry => entry.SheetId).ToHashSet();
        var keptKeys = viewSheetData
            .Where(entry => !renamedIds.Contains(entry.SheetId))
            .Select(SheetNumbering.GetUniqueNumberKey)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var rejected = sheetsToRename
            .Where(entry => keptKeys.Contains(SheetNumbering.GetTargetNumberKey(entry))
                            || sheetsToRename.Count(other => string.Equals(SheetNumbering.GetTargetNumberKey(other), SheetNumbering.GetTargetNumberKey(entry), StringComparison.OrdinalIgnoreCase)) > 1)
            .ToList();
        if (rejected.Count > 0)
            onRejected(rejected);

        var viewSheetsByNumber = viewSheetData
            .GroupBy(SheetNumbering.GetUniqueNumberKey, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
        return new RenumberingContext<T>(viewSheetData, viewSheetsByNumber, sheetsToRename.Except(rejected).ToList());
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

    /// <summary>
    /// The keys that tell sheet numbers apart, and the plan of a batch's renumbering.
    /// </summary>
    private static class SheetNumbering
    {
        public static string GetUniqueNumberKey(ISheetIdentity sheet) => GetUniqueNumberKey(sheet.SheetCollection, sheet.SheetNumber);

        public static string GetTargetNumberKey(ITargetSheetIdentity sheet) => GetUniqueNumberKey(sheet.TargetSheetCollection, sheet.TargetSheetNumber);

        public static string GetUniqueNumberKey(string collection, string number) => $"{collection}|{number}";

        /// <summary>
        /// A sheet must first take a temporary number when another sheet of the batch asks for the
        /// number it holds, as in a swap of two numbers.
        /// </summary>
        public static RenumberingPlan<T> GetRenumberingDependencyPlan<T>(
            IList<SheetNumberEntry<T>> sheetsToRename,
            IReadOnlyDictionary<string, SheetNumberEntry<T>> viewSheetsByNumber)
            where T : ISheetModel
        {
            var targetKeys = sheetsToRename.Select(GetTargetNumberKey).ToHashSet(StringComparer.OrdinalIgnoreCase);
            return new RenumberingPlan<T>(sheetsToRename
                .Where(entry => targetKeys.Contains(GetUniqueNumberKey(entry))
                                && !string.Equals(GetTargetNumberKey(entry), GetUniqueNumberKey(entry), StringComparison.OrdinalIgnoreCase))
                .ToList());
        }
    }

    private sealed class RenumberingPlan<T> where T : ISheetModel
    {
        public RenumberingPlan(List<SheetNumberEntry<T>> requiresTemporaryNumber)
        {
            RequiresTemporaryNumber = requiresTemporaryNumber;
        }

        public List<SheetNumberEntry<T>> RequiresTemporaryNumber { get; }
    }
}
