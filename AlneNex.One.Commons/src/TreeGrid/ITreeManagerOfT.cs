/*
 * Declares a generic tree manager bound to one ITreeItem type T. It covers the root nodes, the
 * grid selection, a view of the visible items and the two selection-driven bulk operations.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneNex.One.Commons.TreeGrid
{
    /// <summary>
    /// The constraint T : ITreeItem lets implementations reach Parent, Children, IsExpanded and
    /// IsChecked on each node without casts. It shares its name and namespace with the non-generic
    /// ITreeManager, and its different arity keeps the two apart.
    /// </summary>
    public interface ITreeManager<T> where T : ITreeItem
    {
        /// <summary>
        /// Gets the root level nodes in the tree.
        /// </summary>
        /// <value>
        /// The root nodes.
        /// </value>
        IEnumerable<T> RootNodes { get; }

        /// <summary>
        /// Gets or sets the selected items.
        /// </summary>
        /// <value>
        /// The selected items.
        /// </value>
        IList SelectedItems { get; set; }

        /// <summary>
        /// Gets the visible items.
        /// </summary>
        /// <value>
        /// The visible items.
        /// </value>
        ICollectionView VisibleItems { get; }

        /// <summary>
        /// Expand / collapse all selected items.
        /// </summary>
        /// <param name="treeItem">This item's selected status will determine whether or not we do anything.</param>
        /// <param name="value">if set to <c>true</c> [expand].</param>
        void ExpandAllSelected(T treeItem, bool value);

        /// <summary>
        /// Checks or unchecks all selected items.
        /// </summary>
        /// <param name="treeItem">Tree item the selected status of which determines which items to check.</param>
        /// <param name="value">The value.</param>
        void CheckAllSelected(T treeItem, bool? value);
    }
}
