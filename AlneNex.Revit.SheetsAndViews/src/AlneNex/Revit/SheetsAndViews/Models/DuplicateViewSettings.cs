/*
 * Holds the options for duplicating a single view: a callback that produces the new name, the
 * requested DuplicateViewOption, and a flag saying whether another valid option may stand in when
 * the requested one is invalid.
 */
using System;

namespace AlneNex.Revit.SheetsAndViews.Models
{
    public sealed class DuplicateViewSettings
    {
        private readonly String _id = Guid.NewGuid().ToString();

        private Func<String, String> _nameGenerator;
        private DuplicateViewOption _duplicateOption;
        /// <summary>
        /// False by default; the shown code only stores the flag.
        /// </summary>
        private Boolean _useValidDuplicateOptionIfInvalid = false;

        public DuplicateViewSettings()
        {
        }

        public String Id => this._id;
        public Func<String, String> NameGenerator { get => this._nameGenerator; set => this._nameGenerator = value; }
        public DuplicateViewOption DuplicateOption { get => this._duplicateOption; set => this._duplicateOption = value; }
        public Boolean UseValidDuplicateOptionIfInvalid { get => this._useValidDuplicateOptionIfInvalid; set => this._useValidDuplicateOptionIfInvalid = value; }
    }
}
