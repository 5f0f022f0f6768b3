/*
 * Defines the row types for the import and transfer reports. Properties tagged with
 * ReportAttribute become report columns, each with a text key, a width weight and star sizing.
 * SkipOnDisplay and SkipOnExport let a column appear in the export but not on screen. Import rows
 * start as failed. Transfer rows also carry a parameter id and a row index that are not report
 * columns.
 */
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;

using System.Windows.Controls;

namespace AlneNex.One.ParaManager.Models
{
    public class ImportReportInfo : Report
    {
        public ImportReportInfo()
        {
            // A new import row counts as failed until the import code sets another state, so a row
            // that is never updated reports as a failure.
            ReportState = ReportStates.Error;
        }

        private string _ParameterName;
        [ReportAttribute("Report-ParameterName", 1, DataGridLengthUnitType.Star, false, false)]
        public string ParameterName
        {
            get { return _ParameterName; }
            set { _ParameterName = value; }
        }

        private string _Description;
        [ReportAttribute("Report-Description", 3, DataGridLengthUnitType.Star, false, false)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
    }

    public class TransferReportInfo : Report
    {
        public TransferReportInfo()
        {
        }

        private string _ParamId;
        public string ParamId
        {
            get { return _ParamId; }
            set { _ParamId = value; }
        }

        private int _RowIndex;
        public int RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }

        private string _ParameterName;
        [ReportAttribute("Report-ParameterName", 1, DataGridLengthUnitType.Star, false, false)]
        public string ParameterName
        {
            get { return _ParameterName; }
            set { _ParameterName = value; }
        }

        private string _FamilyName;
        [ReportAttribute("Report-FamilyName", 1, DataGridLengthUnitType.Star, false, false)]
        public string FamilyName
        {
            get { return _FamilyName; }
            set { _FamilyName = value; }
        }

        private ReportStates _ReportState;
        /// <summary>
        /// Overrides the base state with its own backing field and raises change notification on
        /// every set. Unlike ImportReportInfo, no starting state is set, so a new row holds the
        /// enum's default value. The column is exported but hidden on screen.
        /// </summary>
        [ReportAttribute("Report-UpdateStatus", 3, DataGridLengthUnitType.Star, false, false, SkipOnDisplay = true, SkipOnExport = false)]
        public override ReportStates ReportState
        {
            get { return _ReportState; }
            set { _ReportState = value; OnPropertyChanged(); }
        }

        private string _Description;
        [ReportAttribute("Report-Description", 3, DataGridLengthUnitType.Star, false, false)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Computed on every read from the current clock in CoreSetting.DateTimeFormat. It
        /// therefore gives the time of the read, such as the export, not the time the row was made.
        /// </summary>
        [ReportAttribute("Report-Date", 3, DataGridLengthUnitType.Star, false, false, SkipOnDisplay = true, SkipOnExport = false)]
        public string Date
        {
            get
            {
                var time = System.DateTime.Now;
                return time.ToString(AlneNex.One.Commons.Config.CoreSetting.DateTimeFormat);
            }
        }

        [ReportAttribute("Report-Username", 3, DataGridLengthUnitType.Star, false, false, SkipOnDisplay = true, SkipOnExport = false)]
        public string Username
        {
            get
            {
                // Read from the current process user on each get rather than stored with the row.
                return System.Environment.UserName;
            }
        }
    }
}
