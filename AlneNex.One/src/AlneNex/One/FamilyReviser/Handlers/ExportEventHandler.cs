/*
 * Saves the families of the export tab's rows as .rfa files into each row's repository, when Revit
 * runs the external event. A file already in the repository is first moved into the repository's
 * zBackup folder under a time-stamped name, and with IsDeleteBackup only the newest
 * MaximumBackups backups of that family are kept. A family that cannot be saved is logged and
 * skipped, so the others are still exported. Progress goes out through ProgressChanged, and
 * ProgressFinished follows every run, cancelled or not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.FamilyReviser.Interfaces;
using AlneNex.One.FamilyReviser.Models;
using Support;

namespace AlneNex.One.FamilyReviser.Handlers
{
    public class ExportEventHandler : IExternalEventHandler
    {
        public static ExportEventHandler Instance { get; } = new ExportEventHandler();

        /// <summary>
        /// Created by the command, in Revit's API context, before the window opens.
        /// </summary>
        public static ExternalEvent ExternalEvent { get; private set; }

        public static void Register() => ExternalEvent ??= ExternalEvent.Create(Instance);

        public event Action<int, string> ProgressChanged;
        public event Action ProgressFinished;

        /// <summary>
        /// Checked before each family, so a cancel stops the run after the family in progress.
        /// </summary>
        public bool IsCancelled { get; set; }
        public List<TreeViewInfo> Items { get; set; }
        public IRepositorySettings RepositorySettings { get; set; }

        public void Execute(UIApplication app)
        {
            try
            {
                Document doc = app.ActiveUIDocument.Document;
                var items = Items ?? new List<TreeViewInfo>();
                BackupSettings.MaximumBackups = RepositorySettings?.MaximumBackups ?? BackupSettings.MaximumBackups;
                for (int i = 0; i < items.Count && !IsCancelled; i++)
                {
                    var item = items[i];
                    ProgressChanged?.Invoke(i * 100 / items.Count, item.Name);
                    try
                    {
                        ExportFamily(doc, item);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                    }
                }
                if (!IsCancelled) ProgressChanged?.Invoke(100, "");
            }
            finally
            {
                ProgressFinished?.Invoke();
            }
        }

        /// <summary>
        /// With ExportByCategory the file goes into a subfolder named after the row's category.
        /// </summary>
        private void ExportFamily(Document doc, TreeViewInfo item)
        {
            var family = doc.GetElement(item.UniqueId) as Family;
            var repository = item.SelectedRepository;
            if (family == null || repository == null) return;
            string folder = repository.Location;
            if (RepositorySettings?.ExportByCategory == true && !string.IsNullOrEmpty(item.CategoryName))
                folder = Path.Combine(folder, item.CategoryName);
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, family.Name + ".rfa");
            if (File.Exists(target))
                Backup(repository, target, family.Name);
            Document familyDocument = doc.EditFamily(family);
            try
            {
                familyDocument.SaveAs(target, new SaveAsOptions { OverwriteExistingFile = true });
            }
            finally
            {
                familyDocument.Close(false);
            }
        }

        private void Backup(RepositoryInfo repository, string target, string familyName)
        {
            string backupFolder = repository.GetBackupFolder();
            BackupSettings.BackupFolder = backupFolder;
            File.Move(target, Path.Combine(backupFolder, familyName + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".rfa"));
            if (RepositorySettings?.IsDeleteBackup != true) return;
            var backups = Directory.GetFiles(backupFolder, familyName + "_*.rfa").OrderByDescending(f => f).ToList();
            foreach (var old in backups.Skip(BackupSettings.MaximumBackups))
                File.Delete(old);
        }

        public string GetName() => nameof(ExportEventHandler);
    }
}
