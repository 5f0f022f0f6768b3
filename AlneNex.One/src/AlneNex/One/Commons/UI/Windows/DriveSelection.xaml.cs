/*
 * Runs a dialog that signs the user in to cloud storage, shows shared folders as a tree and the
 * selected folder's files in a grid, and then either imports one file or uploads local files into
 * the selected folder. Reset fetches the shared items once into _driveFiles, and that list is the
 * cache the tree, the grid and uploads all read and update; signing out clears it. Folder search
 * works by rewriting each tree node's visibility inside a filter callback, while the grid is a
 * filtered view of the selected folder's non-folder children. Saving needs a selected folder, then,
 * for a single file, an optional confirmed replacement target, then uploads every path in
 * FilesPaths, and each button first checks that the network can be reached.
 */
using AlneNex.One.Commons.Constants;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.Services.GoogleDrive;
using AlneNex.One.Commons.UI.ViewModels;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.UI.Windows
{

    public partial class DriveSelection : AlneNexWindow
    {
        #region Properties & field definition

        /// <summary>
        /// Local paths to upload; only the export constructor sets them, so they stay null when the
        /// dialog is opened for import.
        /// </summary>
        private List<string> _filesPaths;
        /// <summary>
        /// Cache of every shared item, folders and files alike; an empty list means nothing is
        /// loaded or the user signed out, and Reset fetches again only in that case.
        /// </summary>
        private readonly List<Models.DriveFiles> _driveFiles = new List<Models.DriveFiles>();

        public List<string> FilesPaths
        {
            get => _filesPaths;
            set => _filesPaths = value;
        }

        public DriveSelectionViewModel ViewModel { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Import mode: the view model is created with its export flag false, and no local paths
        /// are kept.
        /// </summary>
        public DriveSelection(Models.PluginInfo pluginInfo, bool showMacroEnableExcel = true)
        {
            DataContext = ViewModel = new DriveSelectionViewModel(false, pluginInfo, showMacroEnableExcel);
            InitializeComponent();
        }

        /// <summary>
        /// Export mode: the view model's export flag is true, and the given paths are the files to
        /// upload.
        /// </summary>
        public DriveSelection(Models.PluginInfo pluginInfo, List<string> filesPaths, bool showMacroEnableExcel = false)
        {
            DataContext = ViewModel = new DriveSelectionViewModel(true, pluginInfo, showMacroEnableExcel);
            InitializeComponent();

            // Keep only the paths of files that exist.
            filesPaths.RemoveAll(x => !System.IO.File.Exists(x));

            // The caller's list has already been trimmed in place, so if none of the paths exist
            // the dialog refuses to open.
            if (!filesPaths.Any())
                throw new ArgumentException("Invalid path");

            FilesPaths = filesPaths;
            // LockWhenSaving is true only for a single file, since an empty list was rejected
            // above.
            ViewModel.LockWhenSaving = filesPaths.Count() <= 1;
            // The suggested upload name joins the base names, so "A.xlsx" and "B.xlsx" give "A&B".
            ViewModel.TxtName = string.Join("&", filesPaths.Select(Path.GetFileNameWithoutExtension));
        }
        #endregion


        /// <summary>
        /// The saved window size is applied before Reset, so the first fetch and tree build happen
        /// once the window is shown.
        /// </summary>
        private void AlneNexWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Authenticate.SetViewSizeBySetting(ViewModel.Info, this);
            Reset();
        }

        #region Private methods

        private void ConfigurationControl()
        {
            var googleDriveManagerConfigured = Authentication.IsConfigured(ViewModel.Info);
        }

        /// <summary>
        /// A null result from the fetch leaves the button showing the anonymous text. An empty
        /// result shows a message and leaves the cache empty, so the next call fetches again. Any
        /// other result is cached before the tree is built.
        /// </summary>
        private void Reset()
        {
            if (_driveFiles.Count == 0)
            {
                List<Models.DriveFiles> sharedGoogleDriveFiles = GoogleDriveManager.GetSharedFiles(ViewModel.Info, !ViewModel.ShowMacroEnableExcel);
                if (sharedGoogleDriveFiles == null)
                {
                    signInButton.Content = Commons_Resources.Texts.DriveUI_Anonymous;
                    signInButton.Foreground = GoogleDriveUI.LoginForeground(ViewModel.Info);
                    return;
                }
                signInButton.Content = Commons_Resources.Texts.DriveUI_Connected;
                if (sharedGoogleDriveFiles.Count > 0)
                {
                    _driveFiles.AddRange(sharedGoogleDriveFiles);
                    signInButton.Foreground = GoogleDriveUI.LoginForeground(ViewModel.Info);
                }
                else
                {
                    UI.Common.SetMesssageBox(Commons_Resources.Texts.NoFilesSharedProjectSomeone, this, Enums.MessageBoxButtons.Ok);
                    return;
                }
            }

            // The tree is built from a copy of the cache, and only when it holds at least one
            // item.
            var items = new List<Models.DriveFiles>();
            items.AddRange(_driveFiles);
            if (items.Count > 0)
            {
                LoadSharedDriveFoldersByFormClass(items);
            }
        }

        /// <summary>
        /// The button's current text decides the action: the connected text means sign out, which
        /// clears the cache, the tree and the grid. Any other text runs Reset. Errors are logged
        /// and reported instead of being thrown out of the handler.
        /// </summary>
        private void BtnSignIn_Click(object sender, RoutedEventArgs e)
        {
            if (!HasInternetConnection())
                return;
            try
            {
                if (signInButton.Content.ToString().SafeComparison(Commons_Resources.Texts.DriveUI_Connected))
                {
                    ConfigurationControl();
                    folderTree.ItemsSource = null;
                    _driveFiles.Clear();
                    fileGrid.ItemsSource = null;
                    signInButton.Content = Commons_Resources.Texts.DriveUI_Anonymous;
                    signInButton.Foreground = GoogleDriveUI.LoginForeground(ViewModel.Info);
                }
                else
                    Reset();
            }
            catch (Exception ex)
            {
                OneLogger.Error(ViewModel.Info.PluginObjectManager, ex);
                ViewModel.Info.MessageHandler.AddMessage(ex, true);
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {

            if (!HasInternetConnection())
                return;

            Models.DriveFiles driveDirectorySelected = null;

            if (folderTree.SelectedItem != null)
                driveDirectorySelected = ((Models.DriveFiles)folderTree.SelectedItem);
            if (ViewModel.IsExport)
            {
                // In export mode an empty or blank upload name stops the save before the folder
                // check.
                if (ViewModel.TxtName.IsNullOrWhiteSpace())
                {
                    UI.Common.SetMesssageBox(Commons_Resources.Texts.SelectDestinationFolder, this, Enums.MessageBoxButtons.Ok);
                    return;
                }
            }

            if (driveDirectorySelected == null)
            {
                UI.Common.SetMesssageBox(Commons_Resources.Texts.NoSelectedFolder, this, Enums.MessageBoxButtons.Ok);
                return;
            }

            //Verifica existencia del archivo en directorio destino
            Models.DriveFiles selectedFile = null;
            // VerifyDestinationPath may point selectedFile at an existing file the user agreed to
            // replace, or return false when the user declines. Several files each go into the
            // folder under their own names, so none of them replaces a file.
            if (ViewModel.IsExport && FilesPaths.Count == 1)
            {
                if (!VerifyDestinationPath(ref selectedFile)) return;
            }
            // With no replacement target, the selected folder itself becomes the upload target, so
            // UploadFile gets either a folder or a file.
            if (selectedFile == null)
            {
                selectedFile = driveDirectorySelected;
            }

            // Zero means the upload call returned nothing for every path.
            int fileUploadCount = CheckTransferServiceAndUpload(selectedFile);
            if (fileUploadCount == 0)
            {
                UI.Common.SetMesssageBox(Commons_Resources.Texts.UploadFilesAlreadyExist, this, Enums.MessageBoxButtons.Ok);
                return;
            }

            // The grid is rebuilt from the cache, which now holds the uploaded files, before the
            // success message is shown and the dialog closes.
            var childrens = _driveFiles.Where(x => x.ParentID == driveDirectorySelected.ID).ToList();
            fileGrid.ItemsSource = null;
            var itemsSource = CollectionViewSource.GetDefaultView(CollectFiles(childrens, null));
            itemsSource.Filter = EditorTextFilter;
            fileGrid.ItemsSource = itemsSource;
            ViewModel.TxtName = string.Empty;

            UI.Common.SetMesssageBox(Commons_Resources.Texts.FileUploadSucess, this, Enums.MessageBoxButtons.Ok);
            Close();
        }

        /// <summary>
        /// For each local path, prepares the file to upload, sends it to the chosen folder or
        /// existing file, and keeps _driveFiles in step with the result. Paths whose upload returns
        /// null are skipped and not counted, and their local file is not deleted.
        /// </summary>
        private int CheckTransferServiceAndUpload(Models.DriveFiles selectedFile)
        {
            var uploadCount = 0;
            //GDrive service
            foreach (var driveFilePath in FilesPaths)
            {
                var filePath = GetFilePath(driveFilePath);
                // Macro-enabled workbooks are opened and saved over themselves before upload.
                if (ViewModel.FileType == Enums.FileTypes.xlsm)
                {
                    var workbookWriter = new Support.ExcelWorkbookWriter(filePath, false);
                    try
                    {
                        workbookWriter.SaveAs(filePath);
                    }
                    finally
                    {
                        workbookWriter.Close();
                    }
                }
                var uploadedFile = GoogleDriveManager.UploadFile(ViewModel.Info, filePath, selectedFile, Models.DriveFiles.GetMimeType(ViewModel.FileType));
                if (uploadedFile == null)
                    continue;
                uploadCount++;
                // When an existing file was the target, a different returned ID means the old
                // entry is dropped from the cache, and the same ID only refreshes its modified
                // time.
                if (!selectedFile.IsFolder)
                {
                    if (ViewModel.IsExport)
                    {
                        if (selectedFile.ID != uploadedFile.ID)
                            _driveFiles.Remove(selectedFile);
                        else
                            selectedFile.ModifiedTime = uploadedFile.ModifiedTime;
                    }
                }
                // Adds the uploaded item only if its ID is not cached yet, so replacing a file in
                // place does not list it twice.
                if (_driveFiles.FirstOrDefault(p => p.ID == uploadedFile.ID) == null)
                {
                    _driveFiles.Add(uploadedFile);
                }
                // The uploaded local file is removed; when GetFilePath returned the original path
                // unchanged, that original is the one deleted.
                DeleteFile(filePath);
            }
            return uploadCount;
        }

        /// <summary>
        /// In export mode the file is copied next to the original under the chosen name and the
        /// current type's extension. For example "C:\tmp\x.xlsx" with TxtName " Report " becomes
        /// "C:\tmp\Report" plus that extension. With several files each keeps its own name. Outside
        /// export mode the path is returned as is.
        /// </summary>
        private string GetFilePath(string file)
        {
            if (ViewModel.IsExport)
            {
                var fileName = FilesPaths.Count == 1 ? ViewModel.TxtName.Trim() : Path.GetFileNameWithoutExtension(file);
                var filePath = Path.Combine(Path.GetDirectoryName(file) ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fileName + Models.DriveFiles.GetFileExtension(ViewModel.FileType));
                // When the new path resolves to the source itself, no delete or copy is done, so
                // the source is never removed before it is copied.
                if (Path.GetFullPath(file) != Path.GetFullPath(filePath))
                {
                    filePath.DeleteIfExists();
                    System.IO.File.Copy(file, filePath);
                }
                return filePath;
            }
            return file;
        }

        /// <summary>
        /// A failed delete is only logged, so the upload it follows still counts as done.
        /// </summary>
        private void DeleteFile(string filePath)
        {
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch (Exception ex)
                {
                    OneLogger.Error(ViewModel.Info.PluginObjectManager, ex);
                }
            }
        }

        /// <summary>
        /// Root folders are items with the folder MIME type and no parent; AddFolder
        /// attaches each root's subfolders recursively.
        /// </summary>
        private void LoadSharedDriveFoldersByFormClass(List<Models.DriveFiles> labels)
        {
            var driveDirectoryLst = new List<Models.DriveFiles>();
            driveDirectoryLst.AddRange(labels.Where(x => x.MimeType.SafeComparison("application/vnd.google-apps.folder") && x.ParentID == null).ToList());

            ICollectionView itemsSource;
            foreach (var label in driveDirectoryLst)
            {
                AddFolder(labels, label, label.ID);
                // Roots start expanded so the first level of subfolders is visible.
                label.IsExpanded = true;
            }

            itemsSource = CollectionViewSource.GetDefaultView(driveDirectoryLst);
            itemsSource.Filter = FolderListFilter;
            folderTree.ItemsSource = itemsSource;
        }

        /// <summary>
        /// Always keeps the root in the view; the search instead sets ListViewtemVisibility on the
        /// nodes, and the tree's item style binds that value.
        /// </summary>
        public bool FolderListFilter(object o)
        {
            var model = (Models.DriveFiles)o;
            ApplyFolderSearch(model, folderSearchBox.Text);
            return true;
        }

        /// <summary>
        /// Each call first makes all children visible. A child with no children of its own
        /// collapses when its label lacks the search text, and a child with children is processed
        /// recursively. Example: root "Plans" with leaf "Site" and search "si": Site stays visible,
        /// so Plans is visible and expanded. With search "x": Site collapses, and Plans also
        /// collapses and closes because its label has no "x".
        /// </summary>
        private void ApplyFolderSearch(Models.DriveFiles model, string folderSearched)
        {
            var childrenForModel = model.ListChildrens;
            childrenForModel.ForEach(x =>
            {
                x.ListViewtemVisibility = Visibility.Visible;
            });

            foreach (var driveFiles in model.ListChildrens)
            {
                if (!driveFiles.Label.IsCaseInsensitiveContainString(folderSearched) && driveFiles.ListChildrens.Count == 0)
                {
                    driveFiles.ListViewtemVisibility = Visibility.Collapsed;
                }
                else if (driveFiles.ListChildrens.Count > 0)
                    ApplyFolderSearch(driveFiles, folderSearched);
            }

            // All is true for an empty list, so a node with no children collapses whenever its own
            // label does not match.
            if (model.ListChildrens.All(x => x.ListViewtemVisibility == Visibility.Collapsed))
            {
                if (!model.Label.IsCaseInsensitiveContainString(folderSearched))
                {
                    model.ListViewtemVisibility = Visibility.Collapsed;
                    model.IsExpanded = false;
                }
                else
                    model.ListViewtemVisibility = Visibility.Visible;

            }
            else if (model.ListChildrens.Any(x => x.ListViewtemVisibility == Visibility.Visible))
            {
                model.ListViewtemVisibility = Visibility.Visible;
                // Matches stay expanded while a search is typed and close again once the search
                // box is blank.
                model.IsExpanded = !folderSearched.IsNullOrWhiteSpace();
            }
        }

        /// <summary>
        /// Only folders are attached as children, depth first, so files never appear in the tree.
        /// </summary>
        private void AddFolder(List<Models.DriveFiles> allFiles, Models.DriveFiles parentFolder, string parentId)
        {
            List<Models.DriveFiles> search = allFiles.Where(s => s.ParentID == parentId).ToList();
            foreach (Models.DriveFiles searchResult in search.Where(s => s.IsFolder))
            {
                parentFolder.ListChildrens.Add(searchResult);
                AddFolder(allFiles, searchResult, searchResult.ID);
            }
        }

        private void TrvFolderList_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (folderTree.SelectedItem == null) return;
            var driveFiles = ((Models.DriveFiles)folderTree.SelectedItem);
            // Save stays disabled while the selected node's ID is "-1".
            ViewModel.IsSaveEnabled = driveFiles.ID != "-1";
            // The grid shows the selected folder's direct file children from the cache, filtered
            // by the file search box.
            var labelChildrenList = _driveFiles.Where(x => x.ParentID == driveFiles.ID).ToList();
            var itemsSource = CollectionViewSource.GetDefaultView(CollectFiles(labelChildrenList, null));
            itemsSource.Filter = EditorTextFilter;
            fileGrid.ItemsSource = itemsSource;
        }

        /// <summary>
        /// Keeps every item while the file search box is blank, otherwise only items whose label
        /// contains the search text, ignoring case.
        /// </summary>
        public bool EditorTextFilter(object o)
        {
            var driveFiles = o as Models.DriveFiles;

            if (driveFiles == null)
                return false;

            if (!fileSearchBox.Text.IsNullOrWhiteSpace())
            {
                if (driveFiles.Label.IsCaseInsensitiveContainString(fileSearchBox.Text))
                    return true;
            }
            else
                return true;

            return false;
        }


        /// <summary>
        /// Appends the non-folder items to the given list, or to a new one when it is null, and
        /// returns that list.
        /// </summary>
        public List<Models.DriveFiles> CollectFiles(List<Models.DriveFiles> driveFiles, List<Models.DriveFiles> filesOnly)
        {
            if (filesOnly == null)
                filesOnly = new List<Models.DriveFiles>();

            foreach (var driveFile in driveFiles)
            {
                if (!driveFile.IsFolder)
                    filesOnly.Add(driveFile);
            }

            return filesOnly;
        }
        #endregion

        public string FilePath { get; set; }

        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            if (!HasInternetConnection())
                return;
            if (fileGrid.ItemsSource != null && fileGrid.ItemsSource.Cast<Models.DriveFiles>().Any())
            {
                var driveFile = fileGrid.SelectedItem as Models.DriveFiles;

                if (driveFile == null || driveFile.IsFolder)
                {
                    UI.Common.SetMesssageBox(Commons_Resources.Texts.SelectFileToImport, this, Enums.MessageBoxButtons.Ok);
                    return;
                }

                // The downloaded local path is left in FilePath for the caller, and DialogResult
                // true marks the import as done.
                FilePath = GoogleDriveManager.DownloadGoogleFileAsPath(ViewModel.Info, driveFile);
                DialogResult = true;
                Close();
            }
            else
            {
                UI.Common.SetMesssageBox(Commons_Resources.Texts.SelectFileToImport, this, Enums.MessageBoxButtons.Ok);
            }

        }

        /// <summary>
        /// LetterIsValid returns true for a character listed in ExtraFileNameCaracter, so such a
        /// character is swallowed before it reaches the name box.
        /// </summary>
        private void TxtName_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (LetterIsValid(e.Text, false))
                e.Handled = true;
        }

        /// <summary>
        /// Compares each listed character as a string with the typed text, so text longer than one
        /// character never matches.
        /// </summary>
        private bool LetterIsValid(string letter, bool alert = false)
        {
            var invalid = Constanst.ExtraFileNameCaracter.Any(x => x.ToString() == letter);
            if (invalid && alert)
                UI.Common.SetMesssageBox(Commons_Resources.Texts.InvalidCaracter, this, Enums.MessageBoxButtons.Ok);
            return invalid;
        }

        /// <summary>
        /// Builds the target name from TxtName plus the current type's extension and compares it
        /// with the file selected in the grid. A match asks the user whether to replace it: yes
        /// makes that file the target, no returns false. With no selection or no match the path is
        /// valid and selectedFile is left null.
        /// </summary>
        private Boolean VerifyDestinationPath(ref Models.DriveFiles selectedFile)
        {
            var validPath = true;

            Models.DriveFiles driveFile = null;
            if (folderTree.SelectedItem != null)
                driveFile = (Models.DriveFiles)folderTree.SelectedItem;
            if (ViewModel.TxtName.IsNullOrWhiteSpace() || driveFile == null)
            {
                return false;
            }

            var fileName = ViewModel.TxtName + Models.DriveFiles.GetFileExtension(ViewModel.FileType);

            Models.DriveFiles existingFile = null;
            if (fileGrid.SelectedItem != null)
                existingFile = (Models.DriveFiles)fileGrid.SelectedItem;

            if (existingFile != null)
            {
                if (existingFile.Label.SafeComparison(fileName))
                {
                    if (UI.Common.SetMesssageBox(Commons_Resources.Texts.DriveUI_InvalidPath + " ", this, Enums.MessageBoxButtons.YesNo))
                        selectedFile = existingFile;
                    else
                        validPath = false;
                }
            }
            return validPath;
        }

        /// <summary>
        /// Refreshing the default view runs EditorTextFilter again with the new text.
        /// </summary>
        private void TxtFileSearch_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (fileGrid.ItemsSource != null)
                CollectionViewSource.GetDefaultView(fileGrid.ItemsSource).Refresh();
        }

        /// <summary>
        /// Selecting a file copies its base name and type into the view model, so a later save
        /// targets that same name and VerifyDestinationPath asks about replacing it.
        /// </summary>
        private void dgFileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (fileGrid.SelectedItem == null)
                return;
            var driveFile = ((Models.DriveFiles)fileGrid.SelectedItem);
            ViewModel.TxtName = Path.GetFileNameWithoutExtension(driveFile.Label);
            ViewModel.FileType = driveFile.FileType;
        }

        /// <summary>
        /// Refreshing runs FolderListFilter, which recomputes every node's visibility before the
        /// tree is fitted to its content.
        /// </summary>
        private void TxtFolderSearch_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (folderTree.ItemsSource == null)
                return;
            CollectionViewSource.GetDefaultView(folderTree.ItemsSource).Refresh();
            folderTree.FitTreeViewTo();
        }

        private void AlneNexWindow_Closing(object sender, CancelEventArgs e)
        {
            Authenticate.SetViewSizeBySetting(ViewModel.Info, null);
        }

        #region Internet Service
        /// <summary>
        /// Reachability is checked with a single ping; any exception counts as offline, and being
        /// offline shows a message to the user before returning false.
        /// </summary>
        internal static bool HasInternetConnection()
        {
            var verify = false;
            try
            {
                using (var ping = new System.Net.NetworkInformation.Ping())
                {
                    if (ping.Send("www.google.com.mx").Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        // no problem
                        verify = true;
                    }
                }
            }
            catch (Exception)
            {
                verify = false;
            }
            if (!verify)
                UI.Common.SetMesssageBox(Commons_Resources.Texts.NoInternetAccesExportTool);
            return verify;
        }

        #endregion
    }
}
