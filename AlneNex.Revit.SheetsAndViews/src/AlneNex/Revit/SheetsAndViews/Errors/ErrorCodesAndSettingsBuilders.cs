/*
 * Defines string-backed error codes with an error record, and fluent builders that fill
 * sheet-creation and view-placement settings. Each builder owns one settings object. Every With or
 * From call overwrites fields on that object and returns the builder, so the last call for a field
 * wins. Build hands back that same object rather than a copy, so later builder calls still change
 * a settings object that was already returned. Revit elements and points passed in are reduced to
 * element id values and model UV values before they are stored.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.Revit.SheetsAndViews.Models;
using Markers;
using UV = AlneNex.Revit.SheetsAndViews.Models.UV;

namespace AlneNex.Revit.SheetsAndViews.Errors
{
    /// <summary>
    /// Wraps a dotted Area.Reason string. The predefined codes below are shared static instances,
    /// and the implicit string conversion lets a code be passed or compared wherever plain text is
    /// expected.
    /// </summary>
    public readonly struct ErrorCode
    {
        private readonly string _value;
        public ErrorCode(string value) => _value = value;
        public string Value => _value;

        public static readonly ErrorCode ScopeBox_InvalidReference =
            new("ScopeBox.InvalidReference");

        public static readonly ErrorCode ScopeBox_ReadOnly = new("ScopeBox.ReadOnly");
        public static readonly ErrorCode ScopeBox_NotApplicable = new("ScopeBox.NotApplicable");
        public static readonly ErrorCode ScopeBox_NotSet = new("ScopeBox.NotSet");
        public static readonly ErrorCode ScopeBox_Exception = new("ScopeBox.Exception");

        public static readonly ErrorCode AlignView_Exception = new("AlignView.Exception");

        public static readonly ErrorCode AlignView_InvalidReferenceForMode =
            new("AlignView.InvalidReferenceForMode");

        public static readonly ErrorCode AlignView_NotApplicableForMode =
            new("AlignView.NotApplicableForMode");

        public static readonly ErrorCode AlignTitle_InvalidReference =
            new("AlignTitle.InvalidReference");

        public static readonly ErrorCode AlignTitle_NotApplicable = new("AlignTitle.NotApplicable");
        public static readonly ErrorCode AlignTitle_Exception = new("AlignTitle.Exception");

        public static readonly ErrorCode PlaceView_Exception = new("PlaceView.Exception");

        public static readonly ErrorCode PlaceView_InvalidViewportType =
            new("PlaceView.InvalidViewportType");

        public static readonly ErrorCode PlaceView_AlreadyPlaced = new("PlaceView.AlreadyPlaced");

        public static readonly ErrorCode PlaceView_InvalidDuplicateOpt =
            new("PlaceView.InvalidDuplicateOpt");

        public static readonly ErrorCode
            DuplicateView_InvalidDuplicateOpt = new("DuplicateView.InvalidDuplicateOpt");

        public static readonly ErrorCode DuplicateView_Exception =
            new("DuplicateView.Exception");

        public static readonly ErrorCode CreateSheet_Exception = new("CreateSheet.Exception");

        public static readonly ErrorCode CreateSheet_InvalidTitleBlockType =
            new("CreateSheet.InvalidTitleBlockType");

        public static readonly ErrorCode DuplicateSheet_PlacingViewsIssue =
            new("DuplicateSheet.PlacingViewsIssue");

        public static readonly ErrorCode DuplicateSheet_DuplicateDetailingIssue =
            new("DuplicateSheet.DuplicateDetailingIssue");

        public static readonly ErrorCode Unexpected = new("Unexpected");

        public override string ToString() => _value;

        public static implicit operator string(ErrorCode code) => code._value;
    }

    /// <summary>
    /// Immutable failure record whose fields are set once in the constructor; the optional message,
    /// exception and args stay null when they are omitted.
    /// </summary>
    public sealed class ErrorInfo
    {
        private readonly ErrorCode _code;
        private readonly string? _technicalMessage;
        private readonly Exception? _exception;
        private readonly IReadOnlyDictionary<string, object>? _args;

        public ErrorInfo(ErrorCode code, string? technicalMessage = null,
            Exception? exception = null,
            IReadOnlyDictionary<string, object>? args = null)
        {
            _code = code;
            _technicalMessage = technicalMessage;
            _exception = exception;
            _args = args;
        }

        public ErrorCode Code => _code;
        public string? TechnicalMessage => _technicalMessage;
        public Exception? Exception => _exception;
        public IReadOnlyDictionary<string, object>? Args => _args;

        /// <summary>
        /// Prints the code, then the message, so code PlaceView.AlreadyPlaced with message x gives
        /// "PlaceView.AlreadyPlaced: x"; a null message leaves the text ending in a colon and a
        /// space.
        /// </summary>
        public override string ToString() => $"{Code}: {TechnicalMessage}";
    }
}

namespace AlneNex.Revit.SheetsAndViews.Builders
{
    /// <summary>
    /// Collects sheet name, sheet number, title-block type id and title-block center into a
    /// CreateSheetSettings.
    /// </summary>
    public class CreateSheetSettingsBuilder
    {
        private readonly CreateSheetSettings _settings = new();

        public CreateSheetSettingsBuilder WithSheetName(string name)
        {
            _settings.SheetName = name;
            return this;
        }

        public CreateSheetSettingsBuilder WithSheetNumber(string number)
        {
            _settings.SheetNumber = number;
            return this;
        }

        public CreateSheetSettingsBuilder WithTitleBlockTypeId(long titleBlockId)
        {
            _settings.TitleBlockTypeId = titleBlockId;
            return this;
        }

        public CreateSheetSettingsBuilder WithTitleBlockCenter(UV center)
        {
            _settings.TitleBlockCenter = center;
            return this;
        }

        public CreateSheetSettingsBuilder WithTitleBlockCenter(XYZ center)
        {
            _settings.TitleBlockCenter = center.ToUV();
            return this;
        }

        /// <summary>
        /// Takes both the title-block type id and its placement point from an existing instance.
        /// The category check compares the instance's category id with OST_TitleBlocks and throws
        /// for any other category. The Location cast expects a point-based location and throws
        /// InvalidCastException when the location is not a LocationPoint.
        /// </summary>
        public CreateSheetSettingsBuilder FromTitleBlock(FamilyInstance titleBlock)
        {
            if (titleBlock.Category.Id.AsValue() !=
                (int)BuiltInCategory.OST_TitleBlocks)
            {
                throw new Exception("Provided element is not a title block.");
            }

            _settings.TitleBlockTypeId = titleBlock.GetTypeId().AsValue();
            _settings.TitleBlockCenter = ((LocationPoint)titleBlock.Location).Point.ToUV();
            return this;
        }

        public CreateSheetSettings Build() => _settings;
    }

    public class PlaceViewSettingsBuilder
    {
        private readonly PlaceViewSettings _settings = new();

        public PlaceViewSettingsBuilder WithCenter(XYZ center)
        {
            _settings.Center = center.ToUV();
            return this;
        }

        public PlaceViewSettingsBuilder WithCenter(UV center)
        {
            _settings.Center = center;
            return this;
        }

        /// <summary>
        /// Converts the Revit rotation enum to the model rotation through ToViewOnSheetRotation; the other overload
        /// stores a model rotation as given.
        /// </summary>
        public PlaceViewSettingsBuilder WithRotation(ViewportRotation rotation)
        {
            _settings.Rotation = rotation.ToViewOnSheetRotation();
            return this;
        }

        public PlaceViewSettingsBuilder WithRotation(ViewOnSheetRotation rotation)
        {
            _settings.Rotation = rotation;
            return this;
        }

        public PlaceViewSettingsBuilder WithViewportType(long typeId)
        {
            _settings.ViewportTypeId = typeId;
            return this;
        }

        public PlaceViewSettingsBuilder WithLabelLineOffset(XYZ offset)
        {
            _settings.LabelLineOffset = offset.ToUV();
            return this;
        }

        public PlaceViewSettingsBuilder WithLabelLineOffset(UV offset)
        {
            _settings.LabelLineOffset = offset;
            return this;
        }

        public PlaceViewSettingsBuilder WithLabelLineLength(double length)
        {
            _settings.LabelLineLength = length;
            return this;
        }

        /// <summary>
        /// Copies type id, box center, rotation, label offset and label line length from a viewport
        /// that is already placed, so a new placement can mirror it. Calls made after this one
        /// overwrite the copied values.
        /// </summary>
        public PlaceViewSettingsBuilder FromViewport(Viewport viewport)
        {
            _settings.ViewportTypeId = viewport.GetTypeId().AsValue();
            _settings.Center = viewport.GetBoxCenter().ToUV();
            _settings.Rotation = viewport.Rotation.ToViewOnSheetRotation();
            _settings.LabelLineOffset = viewport.LabelOffset.ToUV();
            _settings.LabelLineLength = viewport.LabelLineLength;
            return this;
        }

        /// <summary>
        /// With no argument this turns auto-duplication on; passing false turns it off again.
        /// </summary>
        public PlaceViewSettingsBuilder EnableAutoDuplicate(bool enable = true)
        {
            _settings.AutoDuplicateIfPlaced = enable;
            return this;
        }

        /// <summary>
        /// Stores the duplicate settings apart from the AutoDuplicateIfPlaced flag, which only
        /// EnableAutoDuplicate sets.
        /// </summary>
        public PlaceViewSettingsBuilder WithDuplicateViewSettings(
            DuplicateViewSettings duplicateViewSettings)
        {
            _settings.DuplicateViewSettings = duplicateViewSettings;
            return this;
        }

        public PlaceViewSettings Build() => _settings;
    }
}
