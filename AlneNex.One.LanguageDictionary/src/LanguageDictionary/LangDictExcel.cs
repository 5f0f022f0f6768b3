/*
 * Exposes the spreadsheet export notes and column labels as read-only static properties. Each
 * property calls GetLangstr with a dictionary key and English text every time it is read, and this
 * class stores nothing. Keys carry a Common- or Report- prefix. That prefix is part of the key
 * string and is unrelated to the property name.
 */
using Autodesk.Revit.DB;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using static AlneNex.One.LanguageDictionary.LangCore;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// Every member is an expression-bodied getter with no backing field, so callers read them
    /// straight off the type with no instance and in any order.
    /// </summary>
    public static class LangDictExcel
    {
        public static string CellFillColor { get => GetLangstr("Common-CellFillColor", "Cell Fill Colour"); }
        public static string Description { get => GetLangstr("Common-Description", "Description"); }
        public static string Typevalue { get => GetLangstr("Common-TypeValue", "Type value"); }
        public static string ReadOnlyValue { get => GetLangstr("Common-ReadOnlyValue", "Read-only value"); }
        /// <summary>
        /// The English text already ends in a colon, so a caller that adds its own colon would show
        /// two.
        /// </summary>
        public static string Note { get => GetLangstr("Common-Note", "Note:"); }
        public static string ParameterNotExistForThisElement { get => GetLangstr("Common-ParameterNotExistForThisElement", "Parameter does not exist for this element"); }
        /// <summary>
        /// This and the lines above use the Common- prefix, while the notes below use Report-. A
        /// property moved between groups keeps its old prefix, because the whole string, prefix
        /// included, is what gets looked up.
        /// </summary>
        public static string EnsureHaveSameValueForAllElementsWithTypeId { get => GetLangstr("Common-EnsureHaveSameValueForAllElementsWithTypeId", "If you are altering the value of 'Type Parameters', ensure that you have the same value for all elements with the same 'Type ID'"); }
        public static string AddingSpecialElementsRequirement { get => GetLangstr("Report-AddingSpecialElementsRequirement", "To create new Rooms or Spaces you should add new rows of information. Provide a minimum of Number, Name, and Phase parameter values to create correctly Rooms and Spaces."); }
        public static string DoNotEditIdColumns { get => GetLangstr("Report-DoNotEditIdColumns", "Please don’t input values to the GUID(hidden) and Element ID columns for new rows. Revit will automatically assign GUID and Element ID when elements are created."); }
        public static string ProjectParameter { get => GetLangstr("Report-ProjectParameter", "Project Information Parameter"); }
        /// <summary>
        /// The leading "- " is part of the text itself, so this line and the next already read as
        /// dashed list items wherever they are shown.
        /// </summary>
        public static string EnsureHaveSameValueForAllElementsProjectParameters { get => GetLangstr("Report-EnsureHaveSameValueForAllElementsProjectParameters", "- If you are altering the value of 'Project Information Parameters', make sure that you have the same value for all elements."); }
        public static string ReadonlyCellShouldNotModified { get => GetLangstr("Report-ReadonlyCellShouldNotModified", "- Read-only cells (gray cells) should not be populated with values."); }
        public static string DoNotEdit { get => GetLangstr("Report-DoNotEdit", "Don't edit"); }
        public static string NewParameterWorkFlow { get => GetLangstr("Report-NewParameterWorkFlow", "Create new parameters work flow:"); }
        /// <summary>
        /// The embedded \n splits the English text into two lines. A translation for this key has
        /// to carry its own break to keep that layout.
        /// </summary>
        public static string ToCreateParameterByCopy { get => GetLangstr("Report-ToCreateParameterByCopy", "To create new parameters in the Excel file please copy one row without GUID and UniqueID cells.\nEdit cell information in the newly created row and ensure that GUID and UniqueID cells in the new rows remain blank"); }
        /// <summary>
        /// The key is passed exactly as written, misspelling included. Any change to its spelling
        /// must also be made wherever the key is stored, or the two will no longer be the same
        /// string.
        /// </summary>
        public static string NewParameteIdError { get => GetLangstr("Report-NewParameteIdError", "New parameters should not have GUID and UniqueID information as ParaManager will generate it when the Excel file is imported back. \nIf duplicated values are found in these cells ParaManager will raise a warning."); }
    }
}
