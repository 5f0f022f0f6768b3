/*
 * The PanelLink window's view model: the model's panel schedules to tick, Export (the ticked
 * panels' equipment and circuit parameters to a workbook the user names) and Sync (a changed
 * workbook back into the panels), the path last used and the rows a sync could not write.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.PanelLink.Models;
using AlneNex.One.PanelLink.Services;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using Panel = AlneNex.One.PanelLink.Models.Panel;

namespace AlneNex.One.PanelLink.ViewModels
{
    public class PanelLinkViewModel : ViewModelBase
    {
        private const string ExcelFilter = "Excel (*.xlsx)|*.xlsx";

        private readonly PanelScheduleExporter _exporter;
        private string _status;

        public PanelLinkViewModel(Document document)
        {
            _exporter = new PanelScheduleExporter(document);
            Panels = new ObservableCollection<Panel>(PanelScheduleExporter.CollectPanels(document));
        }

        public ObservableCollection<Panel> Panels { get; }

        public ObservableCollection<string> Errors { get; } = new ObservableCollection<string>();

        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        [BindableMethod]
        public void Export()
        {
            var path = UiInteractions.GetFileNameToSave(ExcelFilter, null);
            if (!string.IsNullOrEmpty(path))
                ExportTo(path);
        }

        [BindableMethod]
        public void Sync()
        {
            var path = UiInteractions.GetFileNameToOpen(ExcelFilter);
            if (!string.IsNullOrEmpty(path))
                SyncFrom(path);
        }

        public void ExportTo(string path)
        {
            Errors.Clear();
            _exporter.Export(Panels.Where(panel => panel.IsSelected), path);
            Status = path;
        }

        public PanelSyncResult SyncFrom(string path)
        {
            Errors.Clear();
            var result = _exporter.Sync(path);
            foreach (var error in result.Errors)
                Errors.Add(error);
            Status = path;
            return result;
        }
    }
}
