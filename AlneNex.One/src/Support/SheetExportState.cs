/*
 * Keeps static text and number fields, a private property bag for one spreadsheet export, and a
 * filter that recognizes the sheet named Body. The filter tests an ExcelSheetInfo's sheet name
 * against the literal "Body". The static predicate slot has the matching type and stays null
 * until something assigns it.
 */
using System;
using System.Collections.Generic;
using AlneNex.One.PanelLink.Models;

namespace Support;

internal static class SheetExportState
{
    private static string textValue;

    private static double firstValue;

    private static double secondValue;

    private static double thirdValue;

    /// <summary>
    /// Holds the source range, target worksheet, target range and application object of one export
    /// as untyped objects, so callers must cast them, together with the sheet name and path;
    /// ComObjects starts null and must be assigned before use.
    /// </summary>
    private class ExcelExportContext
    {
        private object rangeSource;

        private object targetWorkSheet;

        private object rangeTarget;

        private object excelApp;

        private List<object> comObjects;

        private string sheetName;

        private string path;

        internal object RangeSource
        {
            get => this.rangeSource;
            set => this.rangeSource = value;
        }

        internal object TargetWorkSheet
        {
            get => this.targetWorkSheet;
            set => this.targetWorkSheet = value;
        }

        internal object RangeTarget
        {
            get => this.rangeTarget;
            set => this.rangeTarget = value;
        }

        internal object ExcelApp
        {
            get => this.excelApp;
            set => this.excelApp = value;
        }

        internal List<object> ComObjects
        {
            get => this.comObjects;
            set => this.comObjects = value;
        }

        internal string SheetName
        {
            get => this.sheetName;
            set => this.sheetName = value;
        }

        internal string Path
        {
            get => this.path;
            set => this.path = value;
        }
    }

    [Serializable]
    internal sealed class BodySheetFilters
    {
        public static Predicate<ExcelSheetInfo> IsBodySheetPredicate;

        public static readonly BodySheetFilters DefaultBodySheetFilters = new BodySheetFilters();

        internal bool IsBodySheet(ExcelSheetInfo a)
        {
            return a.SheetName == "Body";
        }
    }
}
