/*
 * Uploads every known project table to the online data platform, one table at a time. The command
 * built in the constructor runs UploadToMortaAsyn, which clears the report list and starts the
 * upload without waiting for it. The public task copies the table list and passes each table, with
 * the current OverWriteExisting value, to the per-table upload in turn.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Morta.Extensions;
using AlneNex.One.Morta.Interfaces;
using AlneNex.One.Morta.Model.CustomTable;
using AlneNex.One.Morta.Models;
using AlneNex.One.Morta.ViewModel;

namespace Support
{
    internal class MortaTableUploader : SingleTableUploadViewModel
    {
        private bool _overWriteExisting;
        private ICommand _uploadToMorta;
        public MortaTableUploader(UploadContext mortaUtil, IDataFactory dataFactory) : base(mortaUtil, dataFactory)
        {
            this.UploadToMorta = new CommandBase(UploadToMortaAsyn);
        }

        public bool OverWriteExisting
        {
            get { return _overWriteExisting; }
            // Raising the change notice keeps a bound control and the value read at upload time in
            // step.
            set { _overWriteExisting = value; OnPropertyChanged("OverWriteExisting"); }
        }

        public ICommand UploadToMorta
        {
            get { return _uploadToMorta; }
            set { _uploadToMorta = value; }
        }

        public void UploadToMortaAsyn()
        {
            this.reports = new List<Report>();
            // The task is not awaited, so the command returns while the uploads are still running.
            var task= UploadMultipleToMorta();
        }

        public async Task UploadMultipleToMorta()
        {
            List<TableInfo> ti = DataFactory.GetTables().ToList();
            await UploadMultipleToMorta(ti, this.OverWriteExisting);
        }

        private async Task UploadMultipleToMorta(List<TableInfo> infos, bool ow)
        {
            foreach (TableInfo value in infos)
            {
                // Awaiting inside the loop means each table's upload finishes before the next one
                // starts.
                await this.UploadMultipleToMorta(value, ow);               
            }
        }
        private void UploadMultipleToMorta(TableInfo value)
        {
            value.ParameterModels = DataFactory.GetParameterModels();
        }
    }
}
