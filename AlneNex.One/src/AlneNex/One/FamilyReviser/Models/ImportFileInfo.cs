/*
 * Describes one family file found in a repository folder, as a selectable and filterable list
 * entry. The path constructor derives the display names from the file path and copies the
 * repository's name and location at that moment. Later changes to the RepositoryInfo are not
 * reflected here.
 */
using System.IO;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.FamilyReviser.Models
{
    public class ImportFileInfo : ModelBase
    {
        string familyName;
        string version;
        bool isSelected;
        string familyNameWithoutExtension;
        bool passedFilter;
        private readonly string filePath;
        string repoName;
        string location;
        /// <summary>
        /// Starts as passing the filter. For 'Doors\Door.rfa', FamilyName is 'Door.rfa' and
        /// FamilyNameWithoutExtension is 'Door'.
        /// </summary>
        public ImportFileInfo(string path, RepositoryInfo repoInfo)
        {
            passedFilter = true;
            filePath = path;
            FamilyName = Path.GetFileName(path);
            FamilyNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(path);
            RepoName = repoInfo.RepositoryName;
            Location = repoInfo.Location;
        }

        /// <summary>
        /// Leaves PassedFilter false and FilePath null, because filePath is readonly and only the
        /// path constructor sets it.
        /// </summary>
        public ImportFileInfo()
        {
        }

        public bool PassedFilter { get => passedFilter; set => passedFilter = value; }
        public string FilePath { get => filePath; }

        public string FamilyName
        {
            get => familyName; set
            {
                familyName = value;
                OnPropertyChanged("FamilyName");
            }
        }

        public string Version
        {
            get => version; set
            {
                version = value;
                OnPropertyChanged("Version");
            }
        }
        public string FamilyNameWithoutExtension
        {
            get => familyNameWithoutExtension; set
            {
                familyNameWithoutExtension = value;
                OnPropertyChanged("FamilyNameWithoutExtension");
            }
        }

        public string RepoName
        {
            get => repoName; set
            {
                repoName = value;
                OnPropertyChanged("RepoName");
            }
        }

        public string Location
        {
            get => location; set
            {
                location = value;
                OnPropertyChanged("Location");
            }
        }

        public bool IsChecked
        {
            get => isSelected; set
            {
                isSelected = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Category of the family, read from the file when the repository is scanned.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Two entries are the same file when their paths match, so a rescanned folder finds the
        /// entries already listed.
        /// </summary>
        public static bool operator ==(ImportFileInfo a, ImportFileInfo b) => ReferenceEquals(a, b) || (a is not null && b is not null && string.Equals(a.FilePath, b.FilePath));
        public static bool operator !=(ImportFileInfo a, ImportFileInfo b) => !(a == b);
        public override bool Equals(object obj) => obj is ImportFileInfo f && this == f;
        public override int GetHashCode() => FilePath?.GetHashCode() ?? 0;
    }
}
