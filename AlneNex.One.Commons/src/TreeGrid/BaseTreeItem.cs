/*
 * Models one node of a checkable, expandable and filterable tree that can be serialized as XML
 * without its tree links. When a tree manager is attached, check and expand requests go to the
 * manager and the node does not store them itself. Without a manager, the node stores the value
 * and runs the check propagation in TreeItemExtensions, which pushes the state down to children
 * and recomputes it on ancestors. Visibility is worked out lazily through the manager's filter and
 * cached. Setting it to false hides the whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.TreeGrid
{
    [Serializable]
    public class BaseTreeItem : ModelBase,ITreeItem
    {
        private bool _isExpanded;
        /// <summary>
        /// A checked state of null means mixed: some children are checked and some are not.
        /// </summary>
        private bool? _isChecked = false;
        /// <summary>
        /// A null value means visibility has not been worked out yet; the IsVisible getter fills it
        /// from the manager's filter.
        /// </summary>
        private bool? _isVisible;
        private ITreeManager _manager;

        [XmlIgnore]
        public virtual IList<BaseTreeItem> Children { get; } = new ObservableCollection<BaseTreeItem>();


        public BaseTreeItem()
        {
        }

        /// <summary>
        /// Uses the given list as the child collection itself, not a copy, and makes this item the
        /// parent of every child in it. A null list keeps the default empty ObservableCollection.
        /// </summary>
        public BaseTreeItem(IList<BaseTreeItem> children)
        {
            if (children == null) return;
            Children = children;
            foreach (var child in children)
            {
                if (child.Parent == null || child.Parent != this)
                {
                    child.Parent = this;
                }
            }
        }

        [Obsolete("The parent is assigned for the children you add them to the parent item")]
        public BaseTreeItem(ITreeItem parent, IList<BaseTreeItem> children = null) : this(children)
        {
            Parent = parent;
        }

        [XmlIgnore]
        public virtual bool? IsVisible
        {
            // Computed once and cached, so later changes to the filter take effect only when
            // IsVisible is set again.
            get => _isVisible ??= IsItemVisible();
            set => UpdateVisibleProperty( ref _isVisible, value);
        }

        [XmlIgnore]
        IEnumerable<ITreeItem> ITreeItem.Children => (this as BaseTreeItem).Children;

        /// <summary>
        /// Counts the ancestors: a root is 0 and a child of a root is 1.
        /// </summary>
        [XmlIgnore]
        public virtual int Level => Parent != null ? Parent.Level + 1 : 0;

        [XmlIgnore]
        public virtual bool HasChildren => Children.Any();

        [XmlIgnore]
        public virtual ITreeItem Parent { get; set; }

        [XmlIgnore]
        public virtual ITreeManager Manager
        {
            get => _manager;
            set
            {
                // The manager is given the current children only when the value actually changes.
                if (_manager != value)
                {
                    _manager = value;
                    _manager?.DepthProcessing(Children);
                }
            }
        }

        [XmlIgnore]
        public virtual bool? IsChecked
        {
            get => _isChecked;
            set
            {
                // With a manager, the request goes to it and the value is not stored here.
                if (Manager != null)
                {
                    Manager.OnCheckedChanged(this, value);
                    return;
                }

                SetProperty(ref _isChecked, value, OnCheckedChanged);
                // After the stored value changes, the check is pushed down to all children and the
                // parent's state is recomputed.
                TreeItemExtensions.PropagateCheckedChanged(this, upTree: true, downTree: true);
            }
        }


        [XmlIgnore]
        public virtual bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (Manager != null)
                {
                    Manager.OnCanExpandChanged(this, value);
                    return;
                }
                SetIsExpanded(value);
            }
        }

        /// <summary>
        /// Null entries are skipped. Each added child is given this item as its parent before the
        /// manager processes the new children.
        /// </summary>
        public void AddChildren(IEnumerable<BaseTreeItem> newChildren)
        {
            foreach (var newChild in newChildren)
            {
                if (newChild != null)
                {
                    Children.Add(newChild);
                    if (newChild.Parent != this)
                    {
                        newChild.Parent = this;
                    }
                }
            }
            Manager?.DepthProcessing(newChildren);
        }


        private bool IsItemVisible()
        {
            return Manager == null || Manager.AddFilteredItem(this);
        }

        private void UpdateVisibleProperty(ref bool? visibleBacking, bool? value)
        {
            // Hiding cascades to every descendant through their own setters, while showing (true)
            // or resetting to null affects only this item.
            if (value != null && value == false)
            {
                visibleBacking = value;
                NotifyPropertyChanged(nameof(IsVisible));
                foreach (var child in Children)
                {
                    child.IsVisible = value;
                }
                return;
            }
            visibleBacking = value;
            NotifyPropertyChanged(nameof(IsVisible));
        }
        /// <summary>
        /// Changes the check state without starting propagation. The propagation helpers use it so
        /// they do not re-enter the IsChecked setter.
        /// </summary>
        public virtual void SetIsChecked(bool? value)
        {
            if (_isChecked != value)
            {
                _isChecked = value;
                this.UpdateThisThenChildrenItemsList();
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

         protected   virtual void OnCheckedChanged()
        { }

        public virtual void SetIsExpanded(bool value)
        {
            if (_isExpanded != value)
            {
                _isExpanded = value;
                NotifyPropertyChanged(nameof(IsExpanded));
            }
        }
    }
}
