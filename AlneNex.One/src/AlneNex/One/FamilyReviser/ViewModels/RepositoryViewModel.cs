/*
 * Backs the folder-management screen for stored component families, keeping an observable list of
 * folder entries plus backup, depth and export options. Init loads the saved settings once into
 * that list and attaches a text filter to its default WPF view, and TextSearchChanged refreshes
 * that view. The add, remove, relocate and open actions change the list in memory only.
 * SaveRepoSetting writes the list and options back through RepositoryWindowHelper, then marks the
 * repositories changed for the export and import tabs.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    public class RepositoryViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Loads the settings in Init and writes them in SaveRepoSetting.
        /// </summary>
        private readonly RepositoryWindowHelper _repo;
        private string _searchText;
        /// <summary>
        /// Holds the rows chosen in the grid; RemoveRepository and OnOpenFolder act on it.
        /// </summary>
        private IList<RepositoryInfo> _selectedItems;
        private bool _backupDelete;
        private int _maxBackup;
        private int _subFoldersDepth;
        private bool _exportByCategory;
        private ObservableCollection<RepositoryInfo> _repositorySource;
        private readonly Window _parent;

        #endregion

        #region Constructors

        /// <param name="parent"></param>
        public RepositoryViewModel(Window parent)
        {
            _parent = parent;
            _repo = new RepositoryWindowHelper();
            // Dropped: EventsHub.Subscribe(this); this view model handles no message, and no events hub exists in the code base.
        }

        #endregion

        #region Properties
        public bool IsDeleteBackup
        {
            get { return _backupDelete; }
            set
            {
                _backupDelete = value;
                OnPropertyChanged(() => IsDeleteBackup);
            }
        }
        public int MaximumBackups
        {
            get { return _maxBackup; }
            set
            {
                _maxBackup = value;
                OnPropertyChanged(() => MaximumBackups);
            }
        }
        public int SubFolderDepth
        {
            get { return _subFoldersDepth; }
            set
            {
                _subFoldersDepth = value;
                OnPropertyChanged(() => SubFolderDepth);
            }
        }
        public bool ExportByCategory
        {
            get { return _exportByCategory; }
            set
            {
                _exportByCategory = value;
                OnPropertyChanged(() => ExportByCategory);
            }
        }
        public ObservableCollection<RepositoryInfo> RepositorySource
        {
            get { return _repositorySource; }
            set { _repositorySource = value; }
        }
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                OnPropertyChanged(() => SearchText);
            }
        }

        public IList<RepositoryInfo> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value;
                OnPropertyChanged("SelectedItems");
            }
        }

        #endregion

        public void Init()
        {
            // The null check loads settings only on the first call, so calling Init again keeps
            // in-memory edits and the filter already attached.
            if (RepositorySource == null)
            {
                RepositorySettings settings = _repo.GetSetting();
                RepositorySource = new ObservableCollection<RepositoryInfo>(settings.RepoList);
                MaximumBackups = settings.MaximumBackups;
                SubFolderDepth = settings.SubFolderDepth;
                IsDeleteBackup = settings.IsDeleteBackup;
                ExportByCategory = settings.ExportByCategory;

                // The filter is set on the collection's default view, so every control bound to
                // that view shows only rows that pass TextFilter.
                CollectionViewSource.GetDefaultView(RepositorySource).Filter = TextFilter;
            }
        }
        #region Method
        /// <summary>
        /// Builds a Families subfolder under the user's Documents folder and creates it when it is
        /// absent. Any exception while combining or creating falls back to the Documents folder
        /// itself, so callers always get a starting directory for the folder dialog.
        /// </summary>
        internal static string GetRepositoryFolder()
        {
            string moreData;
            try
            {
                moreData = Path.Combine(MyDocumentsPath(), @"AlneNex\FamilyReviser\Families");
                if (!Directory.Exists(moreData))
                {
                    var corporateA = Directory.CreateDirectory(moreData);
                }
            }
            catch (Exception)
            {
                moreData = MyDocumentsPath();
            }

            return moreData;
        }
        static string MyDocumentsPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        [BindableMethod("AddNewRepository")]
        public void AddNewRepository()
        {
            var init = GetRepositoryFolder();
            FolderDiaglogOptions openFile = new FolderDiaglogOptions();
            openFile.InitialDirectory = init;
            openFile.Window = _parent;

            var dir = FolderDialogService.Show(openFile, LogHelper.Logger);
            // An empty result from the dialog ends the method with nothing added.
            if (dir == string.Empty) return;
            // The name is generated against the current entries before the duplicate check, so a
            // duplicate path still gets a name that is then discarded.
            var name = RepositoryInfo.GenerateUniqueRepositoryName(RepositorySource.ToList(), dir);
            var newRepo = new RepositoryInfo { Location = dir, RepositoryName = name };
            // Paths are compared with ordinal, case-sensitive string equality, so the same folder
            // written with different casing or a trailing separator counts as a new entry.
            if (RepositorySource.Any(repo => repo.Location == newRepo.Location))
            {
                FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgRepoAdded, _parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            };
            RepositorySource.Add(newRepo);
        }
        [BindableMethod("SaveRepoSetting")]
        public void SaveRepoSetting()
        {
            var settings = new RepositorySettings();
            // Sorting a copy orders only the saved settings; the on-screen collection keeps its
            // current order.
            var comparer = new RepositoryInfoComparer(true);
            var listRepo = RepositorySource.ToList();
            listRepo.Sort(comparer);
            settings.RepoList = listRepo;
            settings.IsDeleteBackup = IsDeleteBackup;
            settings.MaximumBackups = MaximumBackups;
            settings.SubFolderDepth = SubFolderDepth;
            settings.ExportByCategory = ExportByCategory;
            // Settings are written first, and only then are the tabs told that the repositories
            // changed; their RefreshTab reloads them.
            _repo.SaveSetting(settings);
            // Dropped: DatabaseHelper.UpdateDatabaseRepositories and DataCaching.Default; the tool keeps no database or data cache of repositories.
            ExportViewModel.IsRepositoryChanged = true;
            ImportViewModel.IsRepositoryChanged = true;
        }
        [BindableMethod("RemoveRepository")]
        public void RemoveRepository()
        {
            // Does nothing without a selection, and the user must confirm before any entry is
            // removed.
            if (SelectedItems != null && SelectedItems.Count > 0)
            {
                if (FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgSureToRemoveRepo, _parent?.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    foreach (var item in SelectedItems)
                    {
                        // The Remove result is ignored, so an item no longer in the collection is
                        // skipped without notice.
                        bool suc = RepositorySource.Remove(item);
                    }
                }
            }
        }
        [BindableMethod("OnChangeLocation")]
        public void OnChangeLocation(DataGrid dg)
        {
            // The dialog starts at the selected row's path, or at the application's base directory
            // when there is no selected row or its path is null.
            string init;
            if (dg.SelectedItem != null)
            {
                RepositoryInfo firstItem = (RepositoryInfo)dg.SelectedItem;
                if (firstItem.Location != null)
                {
                    init = firstItem.Location;
                }
                else
                {
                    init = AppDomain.CurrentDomain.BaseDirectory;
                }
            }
            else
            {
                init = AppDomain.CurrentDomain.BaseDirectory;
            }
            FolderDiaglogOptions openFile = new FolderDiaglogOptions();
            openFile.InitialDirectory = init;
            openFile.Window = _parent;
            var dir = FolderDialogService.Show(openFile, LogHelper.Logger);
            if (dir == string.Empty) return;
            // Trimming a trailing separator first keeps the last folder segment, so
            // "C:\Fam\Doors\" gives "Doors" rather than an empty name.
            string name = Path.GetFileName(dir.TrimEnd(Path.DirectorySeparatorChar));
            // Every selected row in the grid with a non-null Path is given the chosen folder and
            // that name.
            foreach (RepositoryInfo item in dg.SelectedItems)
            {
                if (item.Location != null)
                {
                    item.Location = dir;
                    item.RepositoryName = name;
                }
            }
        }
        [BindableMethod("TextSearchChanged")]
        public void TextSearchChanged()
        {
            if (RepositorySource != null)
            {
                // The view does not re-evaluate its filter when SearchText changes, so this
                // refresh makes the new text take effect.
                CollectionViewSource.GetDefaultView(RepositorySource).Refresh();
            }
        }
        [BindableMethod("OnOpenFolder")]
        public void OnOpenFolder()
        {
            // With no selected row the folder is null, Directory.Exists returns false, and the
            // alert is shown.
            RepositoryInfo repository = SelectedItems != null && SelectedItems.Count > 0 ? SelectedItems[0] : null;
            string folder = repository?.Location;
            var Atest = Directory.Exists(folder);
            if (Atest)
            {
                // Quoting the path keeps a folder name with spaces as a single argument to
                // Explorer.
                Process.Start("explorer.exe", "\"" + folder + "\"");
            }
            else
            {
                // A folder that no longer exists on disk shows an alert instead of opening
                // Explorer.
                var av = FamilyReviserModeless.MessageBoxShow(LangDictFR.FolderNotFound, _parent?.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion

        #region Filter
        /// <param name="o"></param>
        /// <returns></returns>
        public bool TextFilter(object o)
        {
            // Anything that is not a RepositoryInfo is hidden.
            var type = o as RepositoryInfo;
            if (type == null)
                return false;
            bool matchesCurrentFilter = true;
            // Blank or whitespace-only search text shows every row. Otherwise the match is an
            // ordinal, case-sensitive substring test on path or name, so "Doors" matches
            // "C:\Lib\Doors" but "doors" does not.
            if (!string.IsNullOrWhiteSpace(SearchText))
                matchesCurrentFilter =
                    type.Location.Contains(SearchText)
                    || type.RepositoryName.Contains(SearchText);
            return matchesCurrentFilter;
        }

        #endregion
    }


}
