/*
 * Abstract Excel export result that adds a list of workbook models and a close-workbook flag to
 * ExportBase's success flag and error message.
 */
using System.Collections.Generic;

namespace AlneNex.One.Commons.Models
{
    public abstract class ExcelBase : ExportBase
    {
        private bool _closeWorkbook;
        private List<Workbook> _workbooks;

        protected ExcelBase()
        {

        }

        public bool CloseWorkbook { get => _closeWorkbook; set => _closeWorkbook = value; }
        public List<Workbook> Workbooks { get => _workbooks; set => _workbooks = value; }
  }
}
