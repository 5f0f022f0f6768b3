/*
 * Holds the options for duplicating one sheet: the new number and name, a DuplicateSheetOption,
 * flags to skip schedules and legends, and a callback that maps a view name to the name used for
 * its duplicate. Every member is a plain getter and setter with no checks.
 */
using System;

namespace AlneNex.Revit.SheetsAndViews.Models
{
    public sealed class DuplicateSheetSettings
    {
        private readonly String _id = Guid.NewGuid().ToString();

        private String _sheetName;
        private String _sheetNumber;

        private DuplicateSheetOption _duplicateOption;
        private Boolean _skipSchedules;
        private Boolean _skipLegends;
        private Boolean _skipTitleBlock;
        /// <summary>
        /// Takes a view name and returns the name for its duplicate; it stays null until a caller
        /// assigns it.
        /// </summary>
        private Func<String, String> _duplicateViewNameGenerator;

        public DuplicateSheetSettings()
        {
        }

        public String Id => this._id;
        public String SheetName { get => this._sheetName; set => this._sheetName = value; }
        public String SheetNumber { get => this._sheetNumber; set => this._sheetNumber = value; }

        public DuplicateSheetOption DuplicateOption { get => this._duplicateOption; set => this._duplicateOption = value; }
        public Boolean SkipSchedules { get => this._skipSchedules; set => this._skipSchedules = value; }
        public Boolean SkipLegends { get => this._skipLegends; set => this._skipLegends = value; }
        public Boolean SkipTitleBlock { get => this._skipTitleBlock; set => this._skipTitleBlock = value; }
        public Func<String, String> DuplicateViewNameGenerator { get => this._duplicateViewNameGenerator; set => this._duplicateViewNameGenerator = value; }
    }
}
