/*
 * Carries, for a checked-change event, the tree items added and removed; both sequences are stored
 * as given and exposed read-only.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.One.Commons.TreeGrid
{
    public class CheckedItemChangedEventArgs:EventArgs
    {
        private readonly IEnumerable<ITreeItem> _addedItems;
        private readonly IEnumerable<ITreeItem> _removedItems;

        public CheckedItemChangedEventArgs(IEnumerable<ITreeItem> addedItems, IEnumerable<ITreeItem> removedItems)
        {
            this._addedItems = addedItems;
            this._removedItems = removedItems;
        }

        public IEnumerable<ITreeItem> AddedItems => _addedItems;

        public IEnumerable<ITreeItem> RemovedItems => _removedItems;
    }
}
