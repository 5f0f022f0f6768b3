/*
 * Exposes the quick-views tool's texts as static read-only string properties. Each getter passes a
 * fixed key and an English default text to TextWithDefault.GetResourceByKey and returns what that call gives back.
 * Nothing is cached here, so every read repeats the call. Some default texts hold {0} or {1}
 * placeholders that the caller fills with string.Format. The others are shown as they stand.
 * GetResourceByKey at the end takes any key and default and sends them to ResourceWithDefault.GetTextOrDefault, the call
 * LangDictReport uses.
 */
using App.Metadata;
using System;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// Keys are literal strings written in each getter and do not always follow the property name.
    /// CallOut reads QV-Callout, and Updating reads TG-Updating, so trace a text by its key string
    /// rather than by its property name.
    /// </summary>
    public static class LangDictQV
    {

        /// <summary>
        /// The default text is a name-like string with an underscore prefix rather than a sentence.
        /// SelectingTransition, SectionElevationSaveConfigTransition, CreateTransition and
        /// UpdateTransition follow the same pattern.
        /// </summary>
        public static string CallOutSaveConfigTransition
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CallOutSaveConfigTransition", "RoomPro_Save Callout Configuration");
            }
        }

        /// <summary>
        /// Pairs with ValueCantZero: this text covers values below zero, and that one covers a
        /// value of exactly zero.
        /// </summary>
        public static string ValueCanBeNeg
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ValueCanBeNeg", "Value can't be negative");
            }
        }

        /// <summary>
        /// The default text ends with a colon and names no characters itself, so the list of
        /// forbidden characters has to be joined on after it.
        /// </summary>
        public static string CanNotContains
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CanNotContains", "Cannot contain any of the following Characters:");
            }
        }

        /// <summary>
        /// Stricter counterpart of CanNotContains. Its default text also rules out letters and
        /// digits, and it likewise ends with a colon that the character list follows.
        /// </summary>
        public static string CanNotBeAlphanumeric
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CanNotBeAlphanumeric", "Cannot be an alphanumeric character or any of the following Characters:");
            }
        }

        /// <summary>
        /// Heading for the callout state. SectionElevationStatus is the matching heading for
        /// sections and elevations.
        /// </summary>
        public static string CallOutStatus
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CallOutStatus", "Callout Status");
            }
        }

        public static string SectionElevationStatus
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SectionElevationStatus", "Section/Elevation Status");
            }
        }

        /// <summary>
        /// Multiple, NotCreated, Created and Changed are single-word labels with no placeholders.
        /// </summary>
        public static string Multiple
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Multiple", "Multiple");
            }
        }

        public static string NotCreated
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-NotCreated", "Not Created");
            }
        }

        public static string Created
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Created", "Created");
            }
        }

        public static string Changed
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Changed", "Changed");
            }
        }

        public static string Categories
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Categories", "Categories");
            }
        }

        /// <summary>
        /// Spaces and Rooms name the two kinds of element the tool works on. Categories and None
        /// are further plain labels.
        /// </summary>
        public static string Spaces
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Spaces", "Spaces");
            }
        }

        public static string Rooms
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Rooms", "Rooms");
            }
        }

        public static string None
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-None", "None");
            }
        }

        /// <summary>
        /// The default text has two placeholders: {0} takes the found count and {1} the selected
        /// count. For example, string.Format with 12 and 3 gives "Found Items: 12 | Selected Items:
        /// 3".
        /// </summary>
        public static string Status
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Status", "Found Items: {0} | Selected Items: {1}");
            }
        }

        public static string SelectingTransition
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SelectingTransition", "AlneNex_ selecting room and spaces");
            }
        }

        /// <summary>
        /// OnlyNumericCharacters and OnlyAlphabeticCharacters are complete sentences that need no
        /// values appended.
        /// </summary>
        public static string OnlyNumericCharacters
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-OnlyNumericCharacters", "Only numeric Characters are allowed.");
            }
        }

        public static string OnlyAlphabeticCharacters
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-OnlyAlphabeticCharacters", "Only alphabetic Characters are allowed.");
            }
        }

        public static string SectionElevationSaveConfigTransition
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SectionElevationSaveConfigTransition", "RoomPro_Save Section And Elevation Configuration");
            }
        }
        /// <summary>
        /// Its default text is the same as ValueLessGreater's, but it is read under its own key. It
        /// is also unrelated to LangDictReport.ErrorMessage, which is a column heading.
        /// </summary>
        public static string ErrorMessage
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ErrorMessage", "Please enter a value less than 10 m.");
            }
        }
        public static string ValueCantZero
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ValueCantZero", "Value can't be 0");
            }
        }
        /// <summary>
        /// The default text gives a lower bound of 1 cm. Together with the 10 m bound in
        /// ValueLessGreater, the two texts describe a band from 1 cm up to, but not including, 10
        /// m.
        /// </summary>
        public static string ValueEqGreater
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ValueEqGreater", "Please enter a value equal or greater than 1 cm.");
            }
        }
        public static string ValueLessGreater
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ValueLessGreater", "Please enter a value less than 10 m.");
            }
        }

        /// <summary>
        /// The key is QV-Callout with a lowercase o, unlike the property name and the other CallOut
        /// keys.
        /// </summary>
        public static string CallOut
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Callout", "Callout");
            }
        }

        /// <summary>
        /// The default text gives two causes for failing to follow the room boundary: the room's
        /// shape or the offset value. The AlignedWithRoomBoundary option refers to the same
        /// alignment.
        /// </summary>
        public static string CallOutWarring
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CallOutWarring", "Can't Allign with room boundary due to the shape of the room or the offset value.");
            }
        }

        /// <summary>
        /// Short form of the single-marker message. ElevationSingleMarkerFallback below adds the
        /// cause (non-rectangular boundaries) and the result (separate markers were created).
        /// </summary>
        public static string ElevationWarring
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ElevationWarring", "Can't use one marker.");
            }
        }

        public static string ElevationSingleMarkerFallback
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ElevationSingleMarkerFallback", "Can't use one marker: room boundaries are not rectangular. Separate elevation markers were created instead.");
            }
        }

        /// <summary>
        /// Elevation and Section are singular labels. ElevationViews and SectionViews are their
        /// plural headings.
        /// </summary>
        public static string Elevation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Elevation", "Elevation");
            }
        }

        public static string ElevationViews
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ElevationViews", "Elevation Views");
            }
        }

        public static string Section
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Section", "Section");
            }
        }

        public static string SectionViews
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SectionViews", "Section Views");
            }
        }

        /// <summary>
        /// Pairs with CreateSuccess, just as UpdateTransition pairs with UpdateSuccess.
        /// </summary>
        public static string CreateTransition
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CreateTransition", "AlneNex.QuickViews_CreateViews"); 
            }
        }

        public static string CreateSuccess
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CreateSuccess", "Created Successfully."); 
            }
        }

        /// <summary>
        /// {0} takes the parameter name. For example, "Comments" gives "The Comments parameter
        /// might be deleted."
        /// </summary>
        public static string ParameterDelete
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ParameterDelete", "The {0} parameter might be deleted.");
            }
        }

        /// <summary>
        /// {0} takes the parameter name. The text points to a view template overriding the
        /// parameter as a cause.
        /// </summary>
        public static string ParameterNotAssign
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ParameterNotAssign", "Can't assign {0} Parameter value.Please check if the View Template is overriding the Parameter.");
            }
        }

        /// <summary>
        /// Complete sentence without placeholders. It names the boundary break tolerance as the
        /// cause.
        /// </summary>
        public static string CantCreateViews
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CantCreateViews", "Can't create Views. Boundary break tolerance is too big.");
            }
        }

        public static string CreateCallOut
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CreateCallOut", "Create CallOut");
            }
        }

        /// <summary>
        /// The default text is a generic line with no placeholder, so any exception detail has to
        /// be shown alongside it.
        /// </summary>
        public static string ExternalException
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ExternalException", "Exception in External command Action");
            }
        }

        public static string SelectMessage
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SelectMessage", "Please select rooms or spaces.");
            }
        }

        public static string UpdateTransition
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-UpdateTransition", "TorreVo_QuickViews_UpdateViews");
            }
        }

        public static string UpdateSuccess
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-UpdateSuccess", "Updated Successfully.");
            }
        }

        /// <summary>
        /// Clockwise and Anticlockwise form a pair of option labels. Number and Alphabet, Absolute
        /// and FromInstance, and Rectangle and AlignedWithRoomBoundary below are further pairs.
        /// </summary>
        public static string Clockwise
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Clockwise", "Clockwise");
            }
        }

        public static string Anticlockwise
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Anticlockwise", "Anticlockwise");
            }
        }

        public static string Number
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Number", "Number");
            }
        }

        public static string Alphabet
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Alphabet", "Alphabet");
            }
        }

        /// <summary>
        /// IncludeIntercardinalDirections is the label that adds the four in-between directions to
        /// the four cardinal ones.
        /// </summary>
        public static string CardinalDirections
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CardinalDirections", "Cardinal Directions");
            }
        }

        public static string IncludeIntercardinalDirections
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-IncludeIntercardinalDirections", "Include intercardinal directions");
            }
        }

        /// <summary>
        /// CardinalValues and IntercardinalValues end with a colon, so the values are shown after
        /// them.
        /// </summary>
        public static string CardinalValues
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CardinalValues", "Cardinal Values:");
            }
        }

        public static string IntercardinalValues
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-IntercardinalValues", "Intercardinal Values:");
            }
        }

        public static string Absolute
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Absolute", "Absolute");
            }
        }

        public static string FromInstance
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-FromInstance", "From Instance");
            }
        }

        /// <summary>
        /// Eight full direction names: North, East, South and West, then the four intercardinal
        /// ones. The default texts write these as single words, such as "Northeast", although the
        /// property names are two-part.
        /// </summary>
        public static string North
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-North", "North");
            }
        }

        public static string East
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-East", "East");
            }
        }

        public static string South
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-South", "South");
            }
        }

        public static string West
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-West", "West");
            }
        }

        public static string NorthEast
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-NorthEast", "Northeast");
            }
        }

        public static string SouthEast
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SouthEast", "Southeast");
            }
        }

        public static string SouthWest
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SouthWest", "Southwest");
            }
        }

        public static string NorthWest
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-NorthWest", "Northwest");
            }
        }

        /// <summary>
        /// One abbreviation for each full direction name, in the same order: N, E, S, W, then NE,
        /// SE, SW, NW.
        /// </summary>
        public static string NorthAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-NorthAbbreviation", "N");
            }
        }

        public static string EastAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-EastAbbreviation", "E");
            }
        }

        public static string SouthAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SouthAbbreviation", "S");
            }
        }

        public static string WestAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-WestAbbreviation", "W");
            }
        }

        public static string NorthEastAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-NorthEastAbbreviation", "NE");
            }
        }

        public static string SouthEastAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SouthEastAbbreviation", "SE");
            }
        }

        public static string SouthWestAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-SouthWestAbbreviation", "SW");
            }
        }

        public static string NorthWestAbbreviation
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-NorthWestAbbreviation", "NW");
            }
        }

        public static string Rectangle
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-Rectangle", "Rectangle");
            }
        }

        public static string AlignedWithRoomBoundary
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-AlignedWithRoomBoundary", "Aligned With RoomBoundary");
            }
        }
        /// <summary>
        /// Complete sentence shown when no suitable view plan is found for the callout. It needs no
        /// values.
        /// </summary>
        public static string CanNotCreateCallOut
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-CanNotCreateCallOut", "The tool couldn't find a suitable view plan to create the callout.");
            }
        }

        public static string ViewCount
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ViewCount", "View Count");
            }
        }

        /// <summary>
        /// The default text ends with a colon, so the minimum length value is placed after it.
        /// </summary>
        public static string RevitMinimumLineLength
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-RevitMinimumLineLength", "Value can't be smaller than Revit's minimum line length:");
            }
        }

        /// <summary>
        /// The only property in this class whose key uses the TG- prefix instead of QV-.
        /// </summary>
        public static string Updating
        {
            get
            {
                return TextWithDefault.GetResourceByKey("TG-Updating", "Updating");
            }
        }

        public static string ToolTip
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ToolTip", "Quickly create Views for Rooms and Spaces");
            }
        }
        /// <summary>
        /// OnlyActiveViewIsOpen and ActiveViewIsOpen describe the two cases for deleting the active
        /// view: it is the only open view, or other views are open too. DoUWantProceed and
        /// OperationIsCancelled are the follow-up lines.
        /// </summary>
        public static string OnlyActiveViewIsOpen
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-OnlyActiveViewIsOpen", "The active View cannot be deleted because its the only opened View.");
            }
        }

        public static string ActiveViewIsOpen
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-ActiveViewIsOpen", "The active View will be closed and deleted.");
            }
        }
        public static string DoUWantProceed
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-DoUWantProceed", "Do you want to proceed?");
            }
        }

        public static string OperationIsCancelled
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-OperationIsCancelled", "The operation was cancelled.");
            }
        }

        /// <summary>
        /// OpenAll and DeleteAll are bulk-action labels with no placeholders.
        /// </summary>
        public static string OpenAll
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-OpenAll", "Open All");
            }
        }
        public static string DeleteAll
        {
            get
            {
                return TextWithDefault.GetResourceByKey("QV-DeleteAll", "Delete All");
            }
        }
        #region Method(s)

        /// <summary>
        /// Passes key and defaultValue unchanged to ResourceWithDefault.GetTextOrDefault and returns its result. This lets
        /// callers fetch a text that has no property here; it uses a different call from the
        /// properties above.
        /// </summary>
        public static string GetResourceByKey(string key, string defaultValue)
        {
           return ResourceWithDefault.GetTextOrDefault(key, defaultValue);
        }
        #endregion
    }
}
