/*
 * Declares the central controller for a tree grid of ITreeItem nodes. It holds the root items, the
 * grid's current selection, the Select All checkbox value and a current view. Bulk operations go
 * through it instead of through each node: expanding or checking everything, or only the selected
 * items. ExpandAllSelected and CheckAllSelected take the item the user acted on, and that item's
 * selection status decides whether anything happens at all. ItemVisibility decides from an item's
 * IsChecked value and HideUnchecked whether the item is shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneNex.One.Commons.TreeGrid
{
    /// <summary>
    /// SelectedItems is a non-generic IList, so its entries are untyped objects and need a cast to
    /// ITreeItem. AllChecked is nullable, so Select All can show a mixed state. ExpandAll and
    /// CheckAll touch root items only, and each item passes the change down to its own children.
    /// </summary>
    public interface ITreeManager
    {
        /// <summary>
        /// Gets the root items.
        /// </summary>
        /// <value>
        /// The root items.
        /// </value>
        IList<ITreeItem> RootItems { get; }

        /// <summary>
        /// Gets or sets the selected items.
        /// </summary>
        /// <value>
        /// The selected items.
        /// </value>
        IList SelectedItems { get; set; }

        /// <summary>
        /// Gets or sets the value for the Select All checkbox.
        /// </summary>
        /// <value>
        /// All checked.
        /// </value>
        bool? AllChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide unchecked items.
        /// </summary>
        /// <value>
        /// <c>true</c> if hiding unchecked items; otherwise, <c>false</c>.
        /// </value>
        bool HideUnchecked { get; set; }

        /// <summary>
        /// Gets the current view.
        /// </summary>
        /// <value>
        /// The current view.
        /// </value>
        ICollectionView DisplayView { get; }

        /// <summary>
        /// Expand / collapse all selected items.
        /// </summary>
        /// <param name="treeItem">This item's selected status will determine whether or not we do anything.</param>
        /// <param name="value">if set to <c>true</c> [expand].</param>
        void ExpandAllSelected(ITreeItem treeItem, bool value);

        /// <summary>
        /// Expands or collapses all root-level items. Each item is responsible for managing its own children.
        /// </summary>
        /// <param name="expand">if set to <c>true</c> [expand]; otherwise false.</param>
        void ExpandAll(bool expand);

        /// <summary>
        /// Checks or unchecks all selected items.
        /// </summary>
        /// <param name="treeItem">Tree item PanelItem used to check if the item is selected.</param>
        /// <param name="value">The value.</param>
        void CheckAllSelected(ITreeItem treeItem, bool? value);

        /// <summary>
        /// Checks or unchecks all root-level items. Each item is responsible for managing its own children.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [check]; otherwise false.</param>
        void CheckAll(bool check);

        /// <summary>
        /// Determines whether to show an item based on IsChecked status.
        /// </summary>
        /// <param name="treeItem">Tree item PanelItem for checking IsChecked status.</param>
        /// <returns>
        /// True to set item visible, otherwise unchecked and we are hiding unchecked.
        /// </returns>
        bool ItemVisibility(ITreeItem treeItem);

        /// <summary>
        /// Assign this manager to all root-level items.
        /// </summary>
        /// <param name="items"></param>
        void AssignManager(IEnumerable<ITreeItem> items);
    }
}
