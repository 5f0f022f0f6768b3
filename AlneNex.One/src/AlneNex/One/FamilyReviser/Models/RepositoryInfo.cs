/*
 * A repository folder entry for selection grids and a tree. It carries a name, a location,
 * selection and visibility flags, child repositories and the ids of the families assigned to it.
 * Every constructor gives a new GUID as UniqueId, so two entries for the same folder still differ
 * by id. Helper methods create the "zBackup" subfolder, exclude it as a repository, test for .rfa
 * files and flatten the child tree depth-first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.FamilyReviser.Models
{
    [Serializable]
    public class RepositoryInfo : ModelBase
    {
        bool _isSelectedImport;
        string _location;
        string _repositoryName;
        /// <summary>
        /// Kept as the enumeration's number, so the entry can be built and read without loading
        /// the WPF assembly that defines Visibility.
        /// </summary>
        int _visibility;
        /// <summary>
        /// Defaults to true, so the parameterless and folder-path constructors start selected.
        /// </summary>
        bool _isSelected = true;

        public List<string> AssignedFamiliesIds { get; set; } = new List<string>();

        public RepositoryInfo()
        {
            UniqueId = Guid.NewGuid().ToString();
        }

        public RepositoryInfo(bool isSelected, string repoName, string location)
        {
            // Fields are set directly, so no PropertyChanged is raised. EnableBrowse is set true
            // only by this constructor.
            _isSelected = isSelected;
            _location = location;
            _repositoryName = repoName;
            EnableBrowse = true;
            UniqueId = Guid.NewGuid().ToString();
        }

        public RepositoryInfo(string folderPath)
        {
            _repositoryName = Path.GetFileName(folderPath);
            _location = folderPath;
            UniqueId = Guid.NewGuid().ToString();
        }

        public string UniqueId { get; set; }
        public bool IsSelected
        {
            get => _isSelected; set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public bool IsChecked
        {
            get => _isSelectedImport; set
            {
                _isSelectedImport = value;
                OnPropertyChanged("IsChecked");
            }
        }
        /// <summary>
        /// Whether the import tree shows this repository's check box; the import tab's search
        /// sets it.
        /// </summary>
        public bool IsCheckVisible { get; set; } = true;
        /// <summary>
        /// Category names whose families the export tab assigns to this repository first.
        /// </summary>
        public List<string> Categories { get; set; } = new List<string>();
        public string Location
        {
            get => _location; set
            {
                _location = value;
                OnPropertyChanged("Location");
            }
        }
        public string RepositoryName
        {
            get => _repositoryName; set
            {
                _repositoryName = value;
                OnPropertyChanged("RepositoryName");
            }
        }
        public bool EnableBrowse { get; set; }
        public Visibility Visibility
        {
            get => (Visibility)_visibility; set
            {
                _visibility = (int)value;
                OnPropertyChanged("Visibility");
            }
        }
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until assigned. GetChildRepo iterates it on every node
        /// and throws if any node's Children is null.
        /// </summary>
        public List<RepositoryInfo> Children { get; set; }
        public string GetBackupFolder()
        {
            string backupFolderName = "zBackup";

            // Path.Combine runs outside the try, so a null Location throws to the caller.
            string backupFolder = Path.Combine(Location, backupFolderName);
            // Failures are logged and swallowed, so the returned path may not exist.
            try
            {
                if (!Directory.Exists(backupFolder))
                {
                    Directory.CreateDirectory(backupFolder);
                }
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }

            return backupFolder;
        }

        internal static string GenerateUniqueRepositoryName(List<RepositoryInfo> cRepositoryGridItemsSource, string folderPath)
        {
            string result = Path.GetFileName(folderPath.TrimEnd(Path.DirectorySeparatorChar));
            // An empty name leads to 'Repository 01', 'Repository 02' and so on, taking the first
            // name not equal, case-sensitively, to any entry's RepositoryName. D2 pads to at least
            // two digits, so 7 gives '07' and 100 gives '100'. A name taken from the folder is
            // returned without a uniqueness check.
            if(string.IsNullOrEmpty(result))
            {
                //indicates that user select drive location.
                for(int i= 1;i< int.MaxValue;i++)
                {
                    result = "Repository " + i.ToString("D2");
                    if (cRepositoryGridItemsSource.FirstOrDefault(x => x.RepositoryName == result) == null)
                        break;
                }
            }
            return result;
        }

        public bool IsValid()
        {
            // Exact, case-sensitive match, so the backup subfolder is excluded but 'ZBACKUP' is
            // not.
            if (string.Equals(RepositoryName, "zBackup"))
                return false;

            return true;
        }

        public bool HasFamily()
        {
            // Only files directly in Location are checked, not subfolders. A missing folder makes
            // Directory.GetFiles throw.
            string[] files = Directory.GetFiles(Location);
            for (int j = 0; j < files.Length; j++)
            {
                // The extension test ignores case, so 'Door.RFA' counts.
                if (Path.GetFileName(files[j]).EndsWith(".rfa", StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Works on the argument, not on this instance. The order is pre-order: each child is
        /// followed by all of its descendants.
        /// </summary>
        public List<RepositoryInfo> GetChildRepo(RepositoryInfo repository)
        {
            List<RepositoryInfo> childRepository = new List<RepositoryInfo>();
            foreach (var childRepo in repository.Children)
            {
                childRepository.Add(childRepo);
                childRepository.AddRange(GetChildRepo(childRepo));
            }
            return childRepository;
        }

        /// <summary>
        /// Two entries are the same repository when they point at the same folder, so a reloaded
        /// entry matches the one it replaces.
        /// </summary>
        public static bool operator ==(RepositoryInfo a, RepositoryInfo b) => ReferenceEquals(a, b) || (a is not null && b is not null && string.Equals(a.Location, b.Location));
        public static bool operator !=(RepositoryInfo a, RepositoryInfo b) => !(a == b);
        public override bool Equals(object obj) => obj is RepositoryInfo r && this == r;
        public override int GetHashCode() => Location?.GetHashCode() ?? 0;

        internal void AddToTreeView(TreeViewInfo treeViewInfo)
        {
            // Only records the tree item's id. Repeated calls add duplicates.
            AssignedFamiliesIds.Add(treeViewInfo.UniqueId);
        }
    }
}
