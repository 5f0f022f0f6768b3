/*
 * Lists the configured repositories as a filterable folder tree, gathers the Revit family (.rfa)
 * files of checked folders into an import list, and hands the checked files to the importer. Init
 * builds the repository view with CheckMyRepoItem as its filter and calls AddRemoveToGrid for each
 * checked repository. AddRemoveToGrid reads family files through GetFamily and GetAllFamilies and
 * rebuilds ImportList with CheckImportItem as its filter. CheckImportItem writes each file's
 * IsVisible flag, and SetStatus and EnableUpdate read that flag. OnUpdateModel passes the checked
 * files to the XMLParser singleton, whose progress events are marshalled to the window's
 * dispatcher until ImportFinishedFail ends the run and detaches them.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.UI.UserControls;
using AlneNex.One.UIBehaviours.Extensions;
using Serilog;
using Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Visibility = System.Windows.Visibility;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    public class ImportViewModel : ProgressModel
    {
        private readonly ImportWindow _importWindow;
        private readonly RepositoryWindowHelper _repositoryHelper;
        private ObservableCollection<RepositoryInfo> _repoList;
        private ICollectionView _repoCollection;
        private ObservableCollection<ImportFileInfo> _importList;
        private bool _hideUncheckedItems;
        private string _textSearch;
        private bool _enableUpdate;
        /// <summary>
        /// Bound to the grid's current selection. CollectionSelected and OnOpenFolder act on it.
        /// </summary>
        private IList<ImportFileInfo> _selectedItems;
        /// <summary>
        /// Set to true only while TextSearchRepoChanged refreshes the repository view. While it is
        /// true, the filters also update each repository's IsCheckVisible.
        /// </summary>
        private bool _hideRepoToggle;
        /// <summary>
        /// Static, so the flag is shared by every instance. RefreshTab reads and clears it.
        /// </summary>
        private static bool _isRepositoryChanged;
        private string _textSearchRepo = "";

        public ImportViewModel(Window parent, ImportWindow userControl)
        {
            LogHelper.Logger.Info("Begin creating import view model.");
            _importWindow = userControl;
            Parent = parent;
            // The helper must exist before Init runs, because Init passes it to
            // FileExplorerHelper.GetAllRepositories.
            _repositoryHelper = new RepositoryWindowHelper();
            Init();
            LogHelper.Logger.Info("End creating import view model.");
        }

        #region Static properties

        internal static bool IsRepositoryChanged
        {
            get => _isRepositoryChanged;
            set => _isRepositoryChanged = value;
        }

        #endregion Static properties

        #region OnPropertyChanged
        public ObservableCollection<RepositoryInfo> RepoList
        {
            get => _repoList;
            set
            {
                _repoList = value;
                OnPropertyChanged(nameof(RepoList));
            }
        }

        public ICollectionView RepoCollection
        {
            get => _repoCollection;
            set
            {
                _repoCollection = value;
                OnPropertyChanged(nameof(RepoCollection));
            }
        }

        public ObservableCollection<ImportFileInfo> ImportList
        {
            get => _importList;
            set
            {
                _importList = value;
                OnPropertyChanged(nameof(ImportList));
            }
        }

        public bool HideUncheckedItems
        {
            get => _hideUncheckedItems;
            set
            {
                _hideUncheckedItems = value;
                OnPropertyChanged(() => HideUncheckedItems);
            }
        }

        public string TextSearchRepo
        {
            get => _textSearchRepo;
            set
            {
                _textSearchRepo = value;
                OnPropertyChanged(() => TextSearchRepo);
            }
        }

        public string TextSearch
        {
            get => _textSearch;
            set
            {
                _textSearch = value;
                OnPropertyChanged(() => TextSearch);
            }
        }

        public bool EnableUpdate
        {
            get => _enableUpdate;
            set
            {
                _enableUpdate = value;
                OnPropertyChanged(nameof(EnableUpdate));
            }
        }

        public IList<ImportFileInfo> SelectedItems
        {
            get => _selectedItems;
            set
            {
                _selectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }

        #endregion OnPropertyChanged

        #region Commands
        public CommandBase PreferenceCommand => new CommandBase(OnPreferenceClick);

        public CommandBase UpdateModelCommand => new CommandBase(OnUpdateModel);

        #endregion Commands

        public void RefreshTab()
        {
            // Init rebuilds the repository view and the import list, so it runs only when the
            // shared flag says the repositories changed. The flag is cleared first, so one change
            // causes one rebuild.
            if (IsRepositoryChanged)
            {
                IsRepositoryChanged = false;
                Init();
            }
        }

        public void Init()
        {
            LogHelper.Logger.Info("Begin initializing data.");
            // On the first call only the filtered view and an empty import list are created. On
            // later calls the repositories are reloaded and the user's check marks are carried over.
            if (RepoCollection == null)
            {
                RepoCollection = CollectionViewSource.GetDefaultView(_repositoryHelper.GetSetting().GetRepositoryByDepth());
                RepoCollection.Filter = CheckMyRepoItem;
                ImportList = new ObservableCollection<ImportFileInfo>();
            }
            else
            {
                var repos = _repositoryHelper.GetSetting().GetRepositoryByDepth();

                var currentList = RepoCollection.Cast<RepositoryInfo>().ToList();
                foreach (var repoInfo in repos)
                {
                    // Matching uses the == operator on RepositoryInfo. A reloaded repository with
                    // no equal entry in the old view keeps the IsChecked value it was loaded with.
                    var current = currentList.FirstOrDefault(t => t == repoInfo);
                    if (current != null)
                    {
                        repoInfo.IsChecked = current.IsChecked;
                    }
                }

                RepoCollection = CollectionViewSource.GetDefaultView(repos);
                RepoCollection.Filter = CheckMyRepoItem;
                // The import list starts empty here and is refilled only from repositories that
                // are still checked.
                ImportList = new ObservableCollection<ImportFileInfo>();

                foreach (var repo in repos)
                {
                    if (repo.IsChecked)
                    {
                        AddRemoveToGrid(repo);
                    }
                }
            }

            SetStatus();
            LogHelper.Logger.Info("End initializing data.");
        }

        #region Repository Tab

        /// <summary>
        /// Filter for the repository view. A repository is shown when its name contains the search
        /// text and, if HideUncheckedItems is on, it is checked. It is also shown whenever any
        /// sub-repository stays visible, so matching folders keep their ancestors on screen.
        /// </summary>
        private bool CheckMyRepoItem(object item)
        {
            var repo = item as RepositoryInfo;
            if (repo == null) return false;
            var checkStatus = true;
            string searchString = TextSearchRepo;
            if (!string.IsNullOrWhiteSpace(TextSearchRepo))
            {
                checkStatus = Regex.IsMatch(repo.RepositoryName, Regex.Escape(searchString));
            }

            if (checkStatus)
            {
                if (HideUncheckedItems)
                    checkStatus = repo.IsChecked;
            }

            if (repo.Children.Count > 0)
            {
                // The search pass sets each sub-repository's visibility first, so the Any check
                // below can see which descendants matched.
                RecreateFilterForRepo(repo, searchString);
            }
            
            // Example: with search "Door", a parent named "Library" fails its own match, but its
            // child "Doors" is visible, so the parent is kept.
            checkStatus = checkStatus || repo.Children.Any(r => r.Visibility == Visibility.Visible);
            
            if (_hideRepoToggle)
            {
                if (string.IsNullOrWhiteSpace(TextSearchRepo))
                {
                    // With the toggle on and no search text, the repository's checkbox is hidden.
                    repo.IsCheckVisible = false;
                }
                else
                {
                    repo.IsCheckVisible = repo.Children.Any(r => r.Visibility == Visibility.Visible);
                }
            }

            if (repo.Children.Count > 0 && HideUncheckedItems)
            {
                // Second pass, after checkStatus has been fixed, only while unchecked items are
                // hidden. It sets sub-repository visibility from checked state alone, so this
                // repository's return value is already decided when it runs.
                RecreateFilterForRepo(repo);
            }
            return checkStatus;
        }
        
        /// <summary>
        /// Shows the repository and its subrepositories whose names match the search text
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="text"></param>
        private void RecreateFilterForRepo(RepositoryInfo repo, string text)
        {
            // Every child is first reset to Visible, so a collapse left from an earlier search
            // does not carry over.
            repo.Children.ForEach(r => r.Visibility = Visibility.Visible);
            if (_hideRepoToggle)
            {
                repo.Children.ForEach(r => r.IsCheckVisible = false);
            }

            if(repo.Children.Count >0)
            {
                foreach (var r in repo.Children)
                {
                    var checkStatus2 = true;
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        checkStatus2 = Regex.IsMatch(r.RepositoryName, Regex.Escape(text));
                    }

                    // Recurses before deciding on r itself, so r's grandchildren already have
                    // their final visibility when the Any check below reads it. The tree is walked
                    // depth-first.
                    RecreateFilterForRepo(r, text);
                    if (checkStatus2 || r.Children.Any(t=>t.Visibility == Visibility.Visible))
                    {
                        r.Visibility = Visibility.Visible; 
                        if (_hideRepoToggle && !string.IsNullOrWhiteSpace(text))
                        {
                            // With the toggle on and a search active, r's checkbox is shown only
                            // when r has a visible child.
                            r.IsCheckVisible = r.Children.Any(t => t.Visibility == Visibility.Visible);
                        }
                    }
                    else
                    {
                        r.Visibility = Visibility.Collapsed;
                        if (_hideRepoToggle)
                        {
                            r.IsCheckVisible = false;
                        }
                    }
                }
            }
            else
            {
                // A repository without children is decided by its own name match alone. An empty
                // or whitespace search shows it.
                var checkStatus = true;
                if (!string.IsNullOrWhiteSpace(text))
                {
                    checkStatus = Regex.IsMatch(repo.RepositoryName, Regex.Escape(text));
                }

                if (checkStatus)
                {
                    repo.Visibility = Visibility.Visible;
                    return;
                }

                repo.Visibility = Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Shows the repository and its subrepositories that are checked when unchecked items are hidden
        /// </summary>
        private void RecreateFilterForRepo(RepositoryInfo repo)
        {
            // Same depth-first walk as the search overload, but the test is the checked state.
            // When HideUncheckedItems is off, every node ends up Visible.
            repo.Children.ForEach(r => r.Visibility = Visibility.Visible);
            if (_hideRepoToggle)
            {
                repo.Children.ForEach(r => r.IsCheckVisible = false);
            }

            if (repo.Children.Count > 0)
            {
                foreach (var r in repo.Children)
                {
                    var checkStatus = true;
                    if (HideUncheckedItems)
                    {
                        checkStatus = r.IsChecked;
                    }

                    RecreateFilterForRepo(r);
                    if (checkStatus || r.Children.Any(t => t.Visibility == Visibility.Visible))
                    {
                        r.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        r.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                var checkStatus = true;
                if (HideUncheckedItems)
                {
                    checkStatus = repo.IsChecked;
                }

                if (checkStatus)
                {
                    repo.Visibility = Visibility.Visible;
                    return;
                }

                repo.Visibility = Visibility.Collapsed;
            }
        }

        [BindableMethod("RefreshCategories")]
        public void RefreshCategories()
        {
            // Refreshing the view runs CheckMyRepoItem again for every repository.
            if (RepoCollection == null) return;
            CollectionViewSource.GetDefaultView(RepoCollection).Refresh();
        }
        
        //Open option tab
        public void OnPreferenceClick()
        {
            try
            {
                // The repository settings dialog is modal and owned by the active window. A true
                // dialog result re-applies the repository filter.
                var repoView = new Repository();
                repoView.Owner = Parent;
                repoView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                var dialogResult = repoView.ShowDialog();
                if (dialogResult == true)
                {
                    TextSearchRepoChanged();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the dialog are logged and not rethrown, so the view model stays
                // usable.
                LogHelper.Logger.Error(ex);
            }
        }


        #endregion Repository Tab

        #region Import Tab
        [BindableMethod("TextSearchRepoChanged")]
        public void TextSearchRepoChanged()
        {
            if (RepoCollection == null) return;
            // The toggle is on only for the span of the refresh, so only this path lets the
            // filters change checkbox visibility.
            _hideRepoToggle = true;
            CollectionViewSource.GetDefaultView(RepoCollection).Refresh();
            _hideRepoToggle = false;
        }

        //add/Remove To Grid
        public void AddRemoveToGrid(RepositoryInfo parentRepo)
        {
            var newFileList = new List<ImportFileInfo>();
            // GetFullRepoPath's result takes the parent's checked state, and the parent is put in
            // front, so one check or uncheck covers the whole group.
            var complexRepoPath = parentRepo.GetChildRepo(parentRepo);
            foreach (var repositoryInfo in complexRepoPath)
            {
                repositoryInfo.IsChecked = parentRepo.IsChecked;
            }
            complexRepoPath.Insert(0, parentRepo);

            // The working list starts from whatever the import grid shows now, so files from other
            // checked repositories are kept.
            var lastImportFile = (IEnumerable)_importWindow.importGrid.ItemsSource;
            foreach (ImportFileInfo importFileInfo in lastImportFile)
            {
                newFileList.Add(importFileInfo);
            }

            var needUpdate = false;
            foreach (var repoInfo in complexRepoPath)
            {
                // Each repository is read non-recursively. Its sub-folders are covered only when
                // they appear in complexRepoPath.
                var allFamilyInRepo = GetFamily(repoInfo);
                if (repoInfo.IsChecked)
                {
                    foreach (var fileInfo in allFamilyInRepo)
                    {
                        fileInfo.IsChecked = true;
                        // A file is appended only when no equal entry (by ==) is in the list yet,
                        // so checking the same folder twice adds no duplicates.
                        if (newFileList.All(t => t != fileInfo))
                        {
                            newFileList.Add(fileInfo);
                            needUpdate = true;
                        }
                    }
                }
                else
                {
                    foreach (var fileInfo in allFamilyInRepo)
                    {
                        if (newFileList.Any(t => t == fileInfo))
                        {
                            fileInfo.IsChecked = false;
                            needUpdate = true;
                            // Every equal entry is removed. Example: if the list holds A, B, A and
                            // A is unchecked, both A entries go and B stays.
                            newFileList.Where(t => t == fileInfo).ToList()
                                .ForEach(t => newFileList.RemoveAt(newFileList.IndexOf(t)));
                        }
                    }
                }
            }

            // ImportList is replaced only when something was added or removed, and the new
            // collection gets CheckImportItem as its filter.
            if (needUpdate)
            {
                ImportList = new ObservableCollection<ImportFileInfo>(newFileList);
                CollectionViewSource.GetDefaultView(ImportList).Filter = CheckImportItem;
                SetStatus();
            }

            // Import is enabled only when at least one file passes the current search. IsVisible
            // is written by CheckImportItem.
            if (ImportList != null && ImportList.Any(t => t.PassedFilter))
            {
                EnableUpdate = true;
            }
            else
            {
                EnableUpdate = false;
            }
            SetStatus();
        }

        /// <summary>
        /// Filter for the import list. With search text, a file passes when its category, file name
        /// or path contains the text. An empty or whitespace search lets every file pass.
        /// </summary>
        private bool CheckImportItem(object item)
        {
            var fileItem = item as ImportFileInfo;
            if (fileItem == null) return false;
            var checkStatus = false;
            if (!string.IsNullOrWhiteSpace(TextSearch))
            {
                checkStatus = Regex.IsMatch(fileItem.Category, Regex.Escape(TextSearch)) || Regex.IsMatch(fileItem.FamilyName, Regex.Escape(TextSearch)) ||
                              Regex.IsMatch(fileItem.FilePath, Regex.Escape(TextSearch));
            }
            else
                checkStatus = true;

            // Side effect: the filter stores its result on the item, and SetStatus and
            // AddRemoveToGrid count visible files from it.
            fileItem.PassedFilter = checkStatus;
            return checkStatus;
        }

        //check all families inside a repository
        public List<ImportFileInfo> GetFamily(RepositoryInfo repoInfo)
        {
            // Only files that VersionsReaderWriter.Reader marks as valid become import entries,
            // each tagged with its repository and with the category read from the validator.
            var AllFamilies = new List<ImportFileInfo>();
            var repoPath = repoInfo.Location;
            // The false argument limits the scan to files directly inside the repository folder.
            var FP = GetAllFamilies(repoPath, false);
            foreach (var e in FP)
            {
                var validator = new FileInfo(e);
                if (validator.Exists)
                {
                    var panah = new ImportFileInfo(e, repoInfo);
                    panah.Category = validator.Directory.Name;
                    AllFamilies.Add(panah);
                }
            }

            return AllFamilies;
        }

        /// <summary>
        /// Collects paths ending in .rfa, ignoring case. A missing folder yields an empty list.
        /// </summary>
        private List<string> GetAllFamilies(string folder, bool recursive)
        {
            var familyList = new List<string>();
            if (!Directory.Exists(folder))
            {
                return familyList;
            }

            try
            {
                var FilesList = Directory.GetFiles(folder);
                foreach (var t in FilesList)
                {
                    if (string.Equals(Path.GetExtension(t), ".rfa", StringComparison.OrdinalIgnoreCase))
                    {
                        familyList.Add(t);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Logger.Error(e);
            }

            if (recursive)
            {
                // Each sub-folder's results are appended after the parent's own files.
                var FoldersList = Directory.GetDirectories(folder);
                foreach (var p in FoldersList)
                {
                    familyList.AddRange(GetAllFamilies(p, true));
                }
            }

            return familyList;
        }
        
        [BindableMethod("SearchTextChanged")]
        public void SearchTextChanged()
        {
            if (ImportList == null) return;
            // Re-runs CheckImportItem for every file, which updates IsVisible before the counts
            // are redone.
            CollectionViewSource.GetDefaultView(ImportList).Refresh();
            SetStatus();
        }

        [BindableMethod("CollectionSelected")]
        public void CollectionSelected(bool checkStatus)
        {
            // Every selected row gets the same checked state. Rows hidden by the search but still
            // selected are changed too.
            if (SelectedItems.Count > 0)
            {
                var listA = SelectedItems.GetEnumerator();
                while (listA.MoveNext())
                {
                    listA.Current.IsChecked = checkStatus;
                }
            }

            SetStatus();
        }

        public virtual void OnUpdateModel()
        {
            try
            {
                // Update is disabled and the tab is marked busy for the length of the run.
                // ImportFinished restores both.
                EnableUpdate = false; 
                IsBusy = true;
                ImportEventHandler.Instance.IsCancelled = false;
                // Handlers are attached on every run, and only ImportFinishedFail detaches them.
                // That keeps a later run from reporting progress twice.
                ImportEventHandler.Instance.LevelChangedEventHandler += ImportFinishedRun;
                ImportEventHandler.Instance.LevelChangedEventHandlerFail += ImportFinishedFail;
                // Only checked files are sent, whether or not the current search shows them.
                var filesToBeExported =
                    ImportList.Where(t => t.IsChecked).ToList();
                ImportEventHandler.Instance.ImporterF(filesToBeExported);
                // RepositoryModificationRequestHandler's event is raised after ImporterF has
                // received the file list.
                var x = ImportEventHandler.ExternalEvent.Raise();
            }
            catch (Exception e)
            {
                // Any failure while starting the import is shown to the user as a message box.
                var r = MessageBox.Show(e.Message);
            }
        }

        #region Abstract functions implementation
        internal override void OnCancel()
        {
            // Sets the parser's shared cancel flag. ImportFinished reads it to skip the completion
            // message.
            ImportEventHandler.Instance.IsCancelled = true;
        }

        #endregion Abstract functions implementation
        private void ImportFinishedRun(int percent, string status)
        {
            // Progress may arrive from a non-UI thread, so the bound values are set through the
            // window's dispatcher.
            Parent.Dispatcher.Invoke(() =>
            {
                ProgressValue = percent;
                ProgressStatus = status;
            });
            // The empty call at Render priority waits until queued rendering has run, so the
            // progress bar repaints before the importer carries on.
            Parent.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate { }));
        }

        private void ImportFinishedFail()
        {
            // Finishing work is done on the UI thread before the handlers are detached.
            Parent.Dispatcher.Invoke(new Action(ImportFinished));
            Parent.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate { }));
            ImportEventHandler.Instance.LevelChangedEventHandler -= ImportFinishedRun;
            ImportEventHandler.Instance.LevelChangedEventHandlerFail -= ImportFinishedFail;
        }

        public void ImportFinished()
        {
            // Ends the busy state and re-enables Update. The bar is shown full and then reset to
            // zero for the next run.
            IsBusy = false;
            EnableUpdate = true;
            ProgressValue = 100;
            ProgressStatus = "正在更新 " + "100%";
            // The completion message appears only when the run was not cancelled.
            if (!ImportEventHandler.Instance.IsCancelled)
            {
                var af = MessageBox.Show(LangDictFR.FamiliesImportCompleted);
            }

            ProgressValue = 0;
            ProgressStatus = "正在更新 " + "0%";
        }

        //Update total and checked family count
        public void SetStatus()
        {
            var count = 0;
            // Only files that pass the current search are counted. Example: 5 visible files, 3
            // checked, gives the TotalFamilies text with 5 and 3.
            var result = ImportList?.Where(t => t.PassedFilter);
            var totalFamilyCounts = result?.Count();
            // When ImportList is null the total is null and the checked count stays 0. Both are
            // still passed to the format.
            if (totalFamilyCounts is > 0)
            {
                var updateCheck = result.GetEnumerator();
                while (updateCheck.MoveNext())
                {
                    if (updateCheck.Current.IsChecked)
                        ++count;
                }
            }

            StatusText = string.Format(LangDictFR.ImportStatusMsg, totalFamilyCounts, count);
        }

        [BindableMethod("OnOpenFolder")]
        public void OnOpenFolder()
        {
            // Only the first selected row is used. With no selection the path is null,
            // Directory.Exists returns false, and the alert is shown.
            var folderLocation = SelectedItems != null && SelectedItems.Count > 0 ? SelectedItems[0].Location : null;
            if (Directory.Exists(folderLocation))
            {
                // Explorer opens only when the path is an existing directory. Any other path falls
                // through to the alert.
                var psi = Process.Start("explorer.exe", folderLocation);
                return;
            }

            MessageBox.Show(LangDictFR.FolderNotFound);
        }

        #endregion Import Tab
    }
}
