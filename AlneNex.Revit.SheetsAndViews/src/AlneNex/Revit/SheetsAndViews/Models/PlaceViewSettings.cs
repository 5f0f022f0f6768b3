/*
 * Describes how to place one view on a sheet: its center, an optional label line offset and
 * length, a rotation, a viewport type id, and whether to duplicate automatically, using the nested
 * DuplicateViewSettings for that.
 */
using System;

namespace AlneNex.Revit.SheetsAndViews.Models
{
    public sealed class PlaceViewSettings
    {
        private readonly String _id = Guid.NewGuid().ToString();

        private UV _center;
        /// <summary>
        /// Null means no value was given, unlike zero, which is a real offset or length.
        /// </summary>
        private UV? _labelLineOffset;
        private Double? _labelLineLength;
        private ViewOnSheetRotation _rotation;
        private Int64 _viewportTypeId = -1;
        private Boolean _autoDuplicateIfPlaced = false;

        /// <summary>
        /// Created eagerly so the property is not null on a new object, though a caller can still
        /// assign null through the setter.
        /// </summary>
        private DuplicateViewSettings _duplicateViewSettings = new DuplicateViewSettings();

        public PlaceViewSettings()
        {
        }

        public String Id => this._id;
        public UV Center { get => this._center; set => this._center = value; }
        public UV? LabelLineOffset { get => this._labelLineOffset; set => this._labelLineOffset = value; }
        public Double? LabelLineLength { get => this._labelLineLength; set => this._labelLineLength = value; }
        public ViewOnSheetRotation Rotation { get => this._rotation; set => this._rotation = value; }
        public Int64 ViewportTypeId { get => this._viewportTypeId; set => this._viewportTypeId = value; }
        public Boolean AutoDuplicateIfPlaced { get => this._autoDuplicateIfPlaced; set => this._autoDuplicateIfPlaced = value; }
        public DuplicateViewSettings DuplicateViewSettings { get => this._duplicateViewSettings; set => this._duplicateViewSettings = value; }
    }
}
