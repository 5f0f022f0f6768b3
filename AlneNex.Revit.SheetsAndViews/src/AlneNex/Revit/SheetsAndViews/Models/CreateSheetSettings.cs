/*
 * Holds the number, name, title block type and optional title block position for one new sheet,
 * plus a generated identifier; nothing is checked or validated here.
 */
using System;

namespace AlneNex.Revit.SheetsAndViews.Models
{
    public sealed class CreateSheetSettings
    {
        /// <summary>
        /// A fresh GUID string is made per instance and stays fixed for the object's lifetime, so
        /// separate settings objects can be told apart.
        /// </summary>
        private readonly String _id = Guid.NewGuid().ToString();

        private String _sheetName;
        private String _sheetNumber;
        private Int64 _titleBlockTypeId = -1;
        private UV? _titleBlockCenter;

        public CreateSheetSettings()
        {
        }

        public String Id => this._id;
        public String SheetName { get => this._sheetName; set => this._sheetName = value; }
        public String SheetNumber { get => this._sheetNumber; set => this._sheetNumber = value; }
        public Int64 TitleBlockTypeId { get => this._titleBlockTypeId; set => this._titleBlockTypeId = value; }
        public UV? TitleBlockCenter { get => this._titleBlockCenter; set => this._titleBlockCenter = value; }
    }
}
