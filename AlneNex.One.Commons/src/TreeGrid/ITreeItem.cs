/*
 * Describes one node of a checkable, expandable tree shown in a grid. Each node knows its parent,
 * its children, its depth and a manager it shares with the rest of the tree. It raises change
 * notifications through INotifyPropertyChanged, so bindings refresh when its state changes.
 * SetIsExpanded and SetIsChecked sit beside the IsExpanded and IsChecked setters, so state can be
 * changed through an explicit call as well as through binding. Level depends on Parent, so a node
 * must be attached before its depth is read.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneNex.One.Commons.TreeGrid
{
    /// <summary>
    /// IsChecked and IsVisible are both nullable, so each can hold a third, indeterminate value
    /// besides true and false. Manager is stored on every node rather than looked up from the root.
    /// ITreeManager.AssignManager sets it on the root items only, so each item has to pass it on to
    /// its own children. Children is a read-only IEnumerable, so it can be walked but not changed
    /// through this interface.
    /// </summary>
    public interface ITreeItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the level based on depth from the root. Will always return 0 if <see cref="Parent"/> is null
        /// </summary>
        int Level { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded in the TreeView. No-op if <see cref="HasChildren"/> is false. Calls <see cref="SetIsExpanded"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked in the TreeView (CheckBox)
        /// No-op if IsCheckable is false. Calls <see cref="SetIsChecked"/>
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        bool? IsChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible. This is a tri-state value.
        /// False - this instance and its children are not visible.
        /// True - this instance is visible and some of its descendants are also visible.
        /// Null - this instance is visible but not all its descendants are visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        bool? IsVisible { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has children.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has children; otherwise, <c>false</c>.
        /// </value>
        bool HasChildren { get; }

        /// <summary>
        /// Gets the children of this instance.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        IEnumerable<ITreeItem> Children { get; }

        /// <summary>
        /// Gets or sets the parent of this instance. Calls <see cref="UpdateLevel"/>, <see cref="NotifyParentChanged"/>, and <see cref="OnParentChanged"/> in that order.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        ITreeItem Parent { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="TreeManager"/>. This is used to centralize operations that would otherwise
        /// need to happen at the Root level.
        /// </summary>
        ITreeManager Manager { get; set; }

        /// <summary>
        /// Sets <see cref="IsExpanded"/> value, OnPropertyChanged, and calls <see cref="OnExpanded"/>.
        /// </summary>
        void SetIsExpanded(bool value);

        /// <summary>
        /// Sets <see cref="IsChecked"/> value, OnPropertyChanged, and calls <see cref="OnChecked"/>.
        /// </summary>
        void SetIsChecked(bool? value);
    }
}
