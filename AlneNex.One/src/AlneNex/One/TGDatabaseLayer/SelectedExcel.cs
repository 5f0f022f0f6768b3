/*
 * One link between a spreadsheet range and the Revit view made from it: the workbook (a path
 * absolute or relative to the project's folder), its worksheet and named range (none: the sheet's
 * used range), the view's name, kind (ImportTypeId, a TgViewType), scale and format, the view's
 * element id once made, and its state in the staging list. The links are kept as JSON in the
 * project, so every stored value is a public read-write property.
 */
using System;
using System.IO;
using AlneNex.One.Commons.Models;
using AlneNex.One.TGDatabaseLayer.Enums;
using Autodesk.Revit.DB;
using Newtonsoft.Json;

namespace AlneNex.One.TGDatabaseLayer
{
    [Serializable]
    public class SelectedExcel : ModelBase
    {
        private string _viewName;
        private string _filePath;
        private UpdateStates _updateState;

        public Guid Id { get; set; } = Guid.NewGuid();

        public string ViewName
        {
            get => _viewName;
            set => SetProperty(ref _viewName, value);
        }

        /// <summary>
        /// The view made from the link; -1 until it is made.
        /// </summary>
        public long ViewId { get; set; } = -1;

        /// <summary>
        /// The view's name when the link last made or updated it.
        /// </summary>
        public string XlNdaName { get; set; }

        public int ImportTypeId { get; set; } = (int)TgViewType.DraftingView;

        [JsonIgnore]
        public bool IsSchedule => ImportTypeId == (int)TgViewType.Schedule;

        public SourceTier Tier { get; set; }

        public string FilePath
        {
            get => _filePath;
            set => SetProperty(ref _filePath, value);
        }

        [JsonIgnore]
        public string ExcelFileName => Path.GetFileName(FilePath ?? string.Empty);

        public string XlWorkSheetName { get; set; }

        public NamedRangeInfo XlNamedRange { get; set; }

        /// <summary>
        /// The sheet and range read: "Sheet1" for the used range, "Sheet1!Prices" for a named one.
        /// </summary>
        public string XlNgdAddress { get; set; }

        public string OldXlNgdAddress { get; set; }

        public Guid XlWorkSheetGuid { get; set; }

        /// <summary>
        /// The cells of the named range as the workbook gave them when the link was made.
        /// </summary>
        public string AddressKey { get; set; }

        public int ViewScale { get; set; } = 1;

        public FormatOptions FormatOptions { get; set; } = new FormatOptions();

        public bool GenerateSuppressHeader { get; set; }

        public int SuppressHeaderChoice { get; set; }

        public ViewDetailLevel TableDetailLevel { get; set; } = ViewDetailLevel.Medium;

        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Architectural;

        public bool ReferenceOnly { get; set; }

        public string Comments { get; set; }

        public string Description { get; set; }

        public UpdateStates UpdateState
        {
            get => _updateState;
            set => SetProperty(ref _updateState, value);
        }

        public ActionTypes ActionType { get; set; }

        /// <summary>
        /// The workbook's last write time when the view was last drawn from it.
        /// </summary>
        public DateTime LastSynced { get; set; }

        public SelectedExcel Clone()
        {
            var copy = JsonConvert.DeserializeObject<SelectedExcel>(JsonConvert.SerializeObject(this));
            copy.Id = Guid.NewGuid();
            return copy;
        }
    }
}
