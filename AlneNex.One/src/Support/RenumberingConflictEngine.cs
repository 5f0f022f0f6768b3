/*
 * Prepares a batch of sheet renames in three steps. FilterConflictingItems drops requests that
 * clash with each other or with sheets that keep their numbers. GetRenumberingDependencyPlan
 * follows which target number each sheet would take from another renamed sheet, and picks one
 * sheet in each cycle to go through a temporary number. GetFinalRenumberingOrder groups the
 * renames into rounds so that no sheet takes a number still held by a pending sheet. All number
 * matching uses the case-insensitive key from GetUniqueNumberKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    /// <summary>
    /// Splits the renames into one representative per rename cycle and all the other items.
    /// </summary>
    internal sealed class RenumberingPlan<TItem> where TItem : ITargetSheetIdentity
    {
        private readonly IReadOnlyCollection<TItem> _requiresTemporaryNumber;
        private readonly IReadOnlyCollection<TItem> _withoutTemporaryNumber;

        public RenumberingPlan(
            IReadOnlyCollection<TItem> requiresTemporaryNumber,
            IReadOnlyCollection<TItem> withoutTemporaryNumber)
        {
            _requiresTemporaryNumber = requiresTemporaryNumber;
            _withoutTemporaryNumber = withoutTemporaryNumber;
        }

        public IReadOnlyCollection<TItem> RequiresTemporaryNumber => _requiresTemporaryNumber;

        public IReadOnlyCollection<TItem> WithoutTemporaryNumber => _withoutTemporaryNumber;
    }

    internal static class SheetNumbering
    {
        /// <summary>
        /// When several items share a key, the first one in input order is kept.
        /// </summary>
        public static Dictionary<string, TItem> ToSheetNumberDictionary<TItem>(IEnumerable<TItem> items)
            where TItem : ISheetIdentity
            => items
                .GroupBy(item => GetUniqueNumberKey(item))
                .ToDictionary(group => group.Key, group => group.First());

        /// <summary>
        /// Returns every item whose key is shared, not just the extra copies.
        /// </summary>
        public static List<TItem> GetDuplicateSheetNumberItems<TItem>(IEnumerable<TItem> items)
            where TItem : ISheetIdentity
            => items
                .GroupBy(item => GetUniqueNumberKey(item))
                .Where(group => group.Count() > 1)
                .SelectMany(group => group)
                .ToList();

        /// <summary>
        /// Returns the renames that can be applied, and passes each rejected group to
        /// reportInvalidItems as it is found.
        /// </summary>
        public static List<TItem> FilterConflictingItems<TItem>(
            IEnumerable<TItem> itemsToRename,
            IReadOnlyDictionary<string, TItem> existingItemsByNumber,
            Action<IEnumerable<TItem>> reportInvalidItems)
            where TItem : ITargetSheetIdentity
        {
            var filteredItems = itemsToRename.ToList();
            var renamedSheetIds = filteredItems.Select(source => source.SheetId).ToHashSet();

            // The wrapper exposes the target number as its sheet number, so this finds requests
            // aiming at the same target key. All of them are dropped, not all but one.
            var duplicateRenameItems = GetDuplicateSheetNumberItems(
                filteredItems.Select(
                    source => new SourceItemWrapper<TItem>(source)))
                .Select(wrapper => wrapper.Source)
                .ToList();

            if (duplicateRenameItems.Count > 0)
            {
                var duplicateSheetIds = duplicateRenameItems
                    .Select(source => source.SheetId)
                    .ToHashSet();
                reportInvalidItems(duplicateRenameItems);
                filteredItems.RemoveAll(
                    source => duplicateSheetIds.Contains(source.SheetId));
                renamedSheetIds = filteredItems.Select(
                    source => source.SheetId).ToHashSet();
            }

            bool removedConflicting = false;
            // This repeats because dropping a rename leaves that sheet on its old number. Example:
            // A 1->2, B 2->3, and C holds 3 and is not renamed. Pass one drops B because of C.
            // Pass two drops A, because B now stays on 2.
            do
            {
                HashSet<long> willRenamedSheetIds = [];
                removedConflicting = false;

                // does newly sheet number conflict with existing sheet numbers?
                foreach (var item in filteredItems)
                {
                    var number = GetTargetNumberKey(item);
                    // This is a conflict only when the current holder is a different sheet that is
                    // not itself being renamed.
                    if (existingItemsByNumber.TryGetValue(
                            number, out var existing) &&
                        existing.SheetId != item.SheetId &&
                        !renamedSheetIds.Contains(existing.SheetId))
                    {
                        willRenamedSheetIds.Add(item.SheetId);
                    }
                }

                if (willRenamedSheetIds.Count > 0)
                {
                    var invalidItems = filteredItems
                        .Where(source => willRenamedSheetIds.Contains(source.SheetId))
                        .ToList();
                    reportInvalidItems(invalidItems);
                    filteredItems.RemoveAll(
                        source => willRenamedSheetIds.Contains(source.SheetId));
                    renamedSheetIds = filteredItems.Select(
                        source => source.SheetId).ToHashSet();
                    removedConflicting = true;
                }
            } while (removedConflicting);

            return filteredItems;
        }

        public static RenumberingPlan<TItem> GetRenumberingDependencyPlan<TItem>(
            IList<TItem> itemsToRename,
            IReadOnlyDictionary<string, TItem> existingItemsByNumber)
            where TItem : ITargetSheetIdentity
        {
            // ToDictionary throws if the same SheetId appears twice in itemsToRename.
            var renameGroups = itemsToRename.ToDictionary(source => source.SheetId);

            var sortOrderBySheetId = itemsToRename
                .Select((source, index) =>
                    new { source.SheetId, SortOrder = index })
                .ToDictionary(
                     entry => entry.SheetId,
                     entry => entry.SortOrder);

            // it holds source sheet id -> target sheet id
            var replacements = new Dictionary<long, long>();
            foreach (var item in itemsToRename)
            {
                string targetNumber =
                    GetTargetNumberKey(item);
                if (existingItemsByNumber.TryGetValue(
                        targetNumber, out var existing) &&
                    existing.SheetId != item.SheetId &&
                    renameGroups.ContainsKey(existing.SheetId))
                {
                    // This maps a sheet to the renamed sheet that currently holds its target
                    // number. Targets held by sheets that are not renamed are ignored here.
                    replacements[item.SheetId] = existing.SheetId;
                }
            }

            var chainRepresentatives = new HashSet<TItem>();
            foreach (var item in itemsToRename)
            {
                var visited = new List<long>();
                long currentSheetId = item.SheetId;
                // Follows the replacements from this item until the chain ends or revisits a
                // sheet. Example: A 1->2 and B 2->1 give A->B->A, so the cycle is {A,B}, and A is
                // chosen if it came first in the input.
                while (true)
                {
                    var repeatedSheetIndex = visited.IndexOf(currentSheetId);
                    if (repeatedSheetIndex >= 0)
                    {
                        // Skip keeps only the members of the cycle, so a sheet that merely leads
                        // into the cycle is never chosen. Every member reaches the same cycle and
                        // choice, and the HashSet keeps one copy.
                        var earliestSheetId = visited
                            .Skip(repeatedSheetIndex)
                            .OrderBy(sheetId =>
                                sortOrderBySheetId[sheetId])
                            .First();
                        chainRepresentatives.Add(
                            renameGroups[earliestSheetId]);
                        break;
                    }

                    visited.Add(currentSheetId);
                    if (!replacements.TryGetValue(
                            currentSheetId, out var nextSheetId))
                    {
                        break;
                    }

                    currentSheetId = nextSheetId;
                }
            }

            var withoutTemporaryNumber = itemsToRename
                .Where(
                    source =>
                        !chainRepresentatives.Contains(source))
                .ToList();
            return new RenumberingPlan<TItem>(
                chainRepresentatives.ToList(),
                withoutTemporaryNumber);
        }

        public static List<TItem> GetFinalRenumberingOrder<TItem>(
            IList<TItem> itemsToRename)
            where TItem : ITargetSheetIdentity
        {
            var remaining = itemsToRename.ToList();
            var ordered = new List<TItem>();

            // Each round takes the items whose target key is not the current key of another
            // remaining item. Example: A 1->2 and B 2->3 give round one [B] and round two [A].
            while (remaining.Count > 0)
            {
                var targetLookup = remaining.ToLookup(source => GetUniqueNumberKey(source));

                var canRename = remaining.Where(
                        source =>
                        {
                            var number = GetTargetNumberKey(source);
                            return !targetLookup[number].Any(
                                existing =>
                                    existing.SheetId != source.SheetId);
                        })
                    .ToList();

                // If no item can be renamed, for example in an unbroken cycle, the rest is
                // appended in its current order and the loop ends.
                if (canRename.Count == 0)
                {
                    ordered.AddRange(remaining);
                    break;
                }

                ordered.AddRange(canRename);
                // Contains uses TItem's default equality.
                _ = remaining.RemoveAll(canRename.Contains);
            }

            return ordered;
        }

        public static string GetTargetNumberKey(ITargetSheetIdentity item)
            => GetUniqueNumberKey(item.TargetSheetCollection, item.TargetSheetNumber);

        public static string GetUniqueNumberKey(ISheetIdentity item)
            => GetUniqueNumberKey(item.SheetCollection, item.SheetNumber);

        /// <summary>
        /// An empty collection gives the plain number. Otherwise the result is
        /// "collection::number", so "A" and "101" give "a::101". A null number with no collection
        /// gives an empty string.
        /// </summary>
        public static string GetUniqueNumberKey(string sheetCollection, string number)
        {
            var combinedNumber = string.IsNullOrEmpty(sheetCollection)
                ? number
                : $"{sheetCollection}::{number}";
            return combinedNumber?.ToLower() ?? string.Empty;
        }

        /// <summary>
        /// Shows an item's target collection and target number through ISheetIdentity, so key
        /// helpers group items by where they are going.
        /// </summary>
        private sealed class SourceItemWrapper<TItem>(TItem source) : ISheetIdentity
            where TItem : ITargetSheetIdentity
        {
            public TItem Source { get; } = source;

            public string SheetNumber => Source.TargetSheetNumber;

            public string SheetCollection => Source.TargetSheetCollection;
        }
    }
}
