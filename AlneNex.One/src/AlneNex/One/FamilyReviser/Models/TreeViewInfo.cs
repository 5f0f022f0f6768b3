/*
 * A node model for category, family and type items shown in a tree and a grid, with change
 * notifications on the state the UI edits. The file also holds a plain workset record whose list
 * is kept in a process-wide static.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace AlneNex.One.FamilyReviser.Models
{
    public class TreeViewInfo : ModelBase
    {
        /// <summary>
        /// The copy takes flags, parent, ids, names and check states. It does not take Children,
        /// Visibility, PassedFilter, IsSelectedInView or the repository fields, and because the
        /// parameterless constructor does not run, Children stays null. Name is assigned before
        /// DisplayName, so the copy keeps the source's DisplayName even when it differs from Name.
        /// </summary>
        public TreeViewInfo(TreeViewInfo treeViewItem)
        {
            this.IsCategory = treeViewItem.IsCategory;
            this.IsType = treeViewItem.IsType;
            this.IsExpanded = treeViewItem.IsExpanded;
            this.ParentItem = treeViewItem.ParentItem;
            this.IsEnabled = treeViewItem.IsEnabled;
            this.UniqueId = treeViewItem.UniqueId;
            this.CategoryType = treeViewItem.CategoryType;
            this.CategoryName = treeViewItem.CategoryName;
            this.FamilyAndTypeName = treeViewItem.FamilyAndTypeName;
            this.Name = treeViewItem.Name;
            this.DisplayName = treeViewItem.DisplayName;
            this.IsChecked = treeViewItem.IsChecked;
            this.IsCheckedinGrid = treeViewItem.IsCheckedinGrid;
        }

        /// <summary>
        /// New nodes start visible, enabled and with an empty child list.
        /// </summary>
        public TreeViewInfo()
        {
            _visibility = (int)Visibility.Visible;
            Children = new List<TreeViewInfo>();
            IsEnabled = true;
        }

        public bool PassedFilter { get; set; }
        public bool IsCategory { get; set; }
        public bool IsType { get; set; }
        public bool IsExpanded { get; set; }
        /// <summary>
        /// The copy constructor copies this reference, so a copied node points to the same parent
        /// as its source, while that parent's Children do not include the copy.
        /// </summary>
        public TreeViewInfo ParentItem { get; set; }
        public bool IsEnabled { get; set; }
        public String UniqueId { get; set; }
        public FRCategoryTypes CategoryType { get; set; }
        public String CategoryName { get; set; }

        private bool _IsSelectedInView;

        public bool HasFamilyParameters
        {
            get { return _IsSelectedInView; }
            set { _IsSelectedInView = value; OnPropertyChanged("HasFamilyParameters"); }
        }

        /// <summary>
        /// Kept as the enumeration's number, so the node can be built and read without loading
        /// the WPF assembly that defines Visibility.
        /// </summary>
        private int _visibility;

        public Visibility IsVisible
        {
            get { return (Visibility)_visibility; }
            set { _visibility = (int)value; OnPropertyChanged("IsVisible"); }
        }

        /// <summary>
        /// Children and the other auto-properties raise no change notification, so the UI does not
        /// see when they are replaced.
        /// </summary>
        public List<TreeViewInfo> Children { get; set; }
        public String FamilyAndTypeName { get; set; }
        String _Name;

        /// <summary>
        /// Setting Name overwrites DisplayName, so a custom display text must be set after Name.
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                DisplayName = Name;
            }
        }
        private String _displayName;

        public String DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; OnPropertyChanged("DisplayName"); }
        }
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; OnPropertyChanged("IsChecked"); }
        }

        private bool _IsCheckedinGrid;

        public bool IsCheckedinGrid
        {
            get { return _IsCheckedinGrid; }
            set { _IsCheckedinGrid = value; OnPropertyChanged("IsCheckedinGrid"); }
        }

        private RepositoryInfo _RepoInfo;

        public RepositoryInfo SelectedRepository
        {
            get { return _RepoInfo; }
            set { _RepoInfo = value; OnPropertyChanged("SelectedRepository"); }
        }

        private ObservableCollection<RepositoryInfo> _RepoInfos;

        public ObservableCollection<RepositoryInfo> Repositories
        {
            get { return _RepoInfos; }
            set { _RepoInfos = value; OnPropertyChanged("Repositories"); }
        }

        /// <summary>
        /// Set by the export tab's filters to what the tree and grid display after a pass.
        /// </summary>
        public bool IsIncluded { get; set; }
        private bool _toExport;

        /// <summary>
        /// Marks a grid row to be saved to its repository when the export runs; the grid's tick
        /// shows it.
        /// </summary>
        public bool ToExport
        {
            get { return _toExport; }
            set { _toExport = value; OnPropertyChanged("ToExport"); }
        }
        /// <summary>
        /// Family and type nodes of editable families; category nodes stay false.
        /// </summary>
        public bool IsExportable { get; set; }
        public String Summary { get; set; }
        public String FullName => CategoryName + "\\" + Name;

    }

    /// <summary>
    /// A plain workset record without change notification.
    /// </summary>
    public class WorksetInfo
    {
        public WorksetInfo()
        {
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// -1 marks a workset whose id has not been assigned.
        /// </summary>
        private long _Id = -1;

        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _OwnerUser;

        public string OwnerUser
        {
            get { return _OwnerUser; }
            set { _OwnerUser = value; }
        }

        private bool _IsDefaultWorkset;

        public bool IsDefaultWorkset
        {
            get { return _IsDefaultWorkset; }
            set { _IsDefaultWorkset = value; }
        }

        private bool _IsEditable;

        public bool IsEditable
        {
            get { return _IsEditable; }
            set { _IsEditable = value; }
        }

        private bool _IsOpen;

        public bool IsOpen
        {
            get { return _IsOpen; }
            set { _IsOpen = value; }
        }

        private bool _IsVisibleByDefault;

        public bool IsVisibleByDefault
        {
            get { return _IsVisibleByDefault; }
            set { _IsVisibleByDefault = value; }
        }

        /// <summary>
        /// A static list shared by all callers that stays null until something assigns it.
        /// </summary>
        static List<WorksetInfo> _Worksets;

        internal static List<WorksetInfo> Worksets
        {
            get { return _Worksets; }
            set { _Worksets = value; }
        }
    }
}
