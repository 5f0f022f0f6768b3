/*
 * Writes a CSV snapshot of which assemblies in the current AppDomain also exist as DLL files under
 * the folder of the assembly containing this class. Configure must run first: it fixes the version
 * strings, the log folder and the set of DLL names, and only then enables Log. Each Log call
 * filters the loaded assemblies by that name set, writes one quoted row per match and saves a new
 * timestamped file. Failures are swallowed, so logging never interrupts the host.
 */
using Application;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace AlneNex.One.Commons.Logs
{
    /// <summary>
    /// Logs the loaded assemblies of the add-in folder to a CSV file
    /// </summary>
    public class AssemblyLogger
    {
        private string _addinName;
        private string _revitVersion;
        private string _addinVersion;
        private string _logFolderPath;
        private bool _isInit = false;
        /// <summary>
        /// Case-insensitive set of DLL file names without extension. It starts empty, so if the
        /// folder scan fails, every Log call writes only the header row.
        /// </summary>
        private HashSet<string> _exeAssemblyNames = new HashSet<string>(
            StringComparer.OrdinalIgnoreCase);

        public void Configure(string addinName, string appDataFolderName = "", string featureFolderName = "CommonsLib", string logFolderName = "Log")
        { 
            _addinName = addinName;
            // A blank app-data folder name falls back to the add-in name, e.g. Configure("Tools")
            // logs to LocalApplicationData\Tools\CommonsLib\Log.
            appDataFolderName = string.IsNullOrWhiteSpace(appDataFolderName) ? addinName : appDataFolderName;
            _addinVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "unknown";
            _revitVersion = GetRevitVersion();
            _logFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                appDataFolderName, featureFolderName, logFolderName);
            LoadSolutionFolderAssemblyNames();
            FileSystemHelpers.CreateDirectory(_logFolderPath, 5);
            // Set last, so if any step above throws, the flag stays false and Log keeps doing
            // nothing.
            _isInit = true;
        }

        public void Log(string title = "Loaded assemblies")
        {
            if (!_isInit) return;

            try
            {
                var csv = new StringBuilder();

                // Only assemblies whose simple name matches a DLL found at Configure time are
                // kept, sorted by name so repeated logs line up row for row.
                var rows = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(asm => new { Assembly = asm, Name = asm.GetName().Name })
                    .Where(x => x.Name != null && _exeAssemblyNames.Contains(x.Name))
                    .OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase) // stable ordering
                    .ToList();

                csv.AppendLine("Context,Name,Version,Path");

                foreach (var row in rows)
                {
                    var name = row.Name ?? string.Empty;
                    var version = row.Assembly.GetName().Version?.ToString() ?? string.Empty;
                    var loc = GetAssemblyLocation(row.Assembly);
                    // The AppDomain name fills the Context column and is the same for every row of
                    // one file.
                    var context = AppDomain.CurrentDomain.FriendlyName;

                    // CSV-safe quoting: wrap each field and escape embedded quotes
                    csv.AppendLine(string.Join(",",
                                        CsvField(context),
                                        CsvField(name),
                                        CsvField(version),
                                        CsvField(loc)));
                }

                // The name carries the time only to the second and WriteAllText overwrites, so two
                // calls with the same title within one second leave one file.
                WriteLogFile(csv.ToString(), BuildLogFileName(title, "csv"));
            }
            catch { }
        }

        private static string CsvField(string s)
        {
            // Example: a"b is written as "a""b", and null as two quote marks.
            s ??= string.Empty;
            // Always quote, and escape quotes
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }

        public string GetLogFolder() => _logFolderPath;

        /// <summary>
        /// Load the names of all DLL’s found in addin folder tree
        /// </summary>
        private void LoadSolutionFolderAssemblyNames()
        {
            try
            {
                // The scan root is the folder of the assembly containing this class, or the
                // current directory when no folder can be derived. Subfolders are included.
                var addinFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                    ?? Environment.CurrentDirectory;

                var names = Directory.EnumerateFiles(addinFolder, "*.dll", SearchOption.AllDirectories)
                    .Select(Path.GetFileNameWithoutExtension)
                    .Where(n => !string.IsNullOrWhiteSpace(n))
                    .Select(n => n!); // we filtered nulls already

                _exeAssemblyNames = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
            }
            catch { }
        }
        
        private void WriteLogFile(string content, string fileName)
        {
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(_logFolderPath).FullName, fileName), content);
        }

        private string BuildLogFileName(string title, string extension)
        {
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            string cleanTitle = CleanFileName(title);
            string cleanAddinName = CleanFileName(_addinName);

            return $"{cleanTitle}_{cleanAddinName}_v{_addinVersion}_r{_revitVersion}_{timestamp}.{extension}";
        }

        private string CleanFileName(string title)
        {
            // Splitting on invalid characters and joining the pieces drops them, e.g. a:b becomes
            // ab; spaces then become underscores.
            return string.Concat(title.Split(Path.GetInvalidFileNameChars()))
                .Replace(' ', '_')
                .Trim();
        }

        private string GetAssemblyLocation(Assembly asm)
        {
            try
            {
                // Dynamic assemblies have no file, and any exception from Location yields
                // <unknown>.
                return asm.IsDynamic ? "<dynamic>" : asm.Location;
            }
            catch
            {
                return "<unknown>";
            }
        }

        private string GetRevitVersion()
        {
            try
            {
                // Takes the first loaded assembly whose name ends with RevitAPI and reads its DLL
                // file version. No match or any error gives an empty string, which leaves a bare
                // _r in file names.
                var revitApiAsm = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(a => a.GetName().Name?.EndsWith("RevitAPI", StringComparison.OrdinalIgnoreCase) ?? false);
                if (revitApiAsm != null)
                {
                    return FileVersionInfo.GetVersionInfo(revitApiAsm.Location).FileVersion ?? string.Empty;
                }
            }
            catch { }
            return string.Empty;
        }
    }
}
