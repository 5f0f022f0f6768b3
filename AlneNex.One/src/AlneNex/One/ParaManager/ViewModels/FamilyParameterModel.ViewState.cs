/*
 * The rest of FamilyParameterModel: its status bar, the rows the grid has selected, the count of
 * rows the last filter saw, which rows can be edited, and the session's document and log the
 * workbook exporter works with. Written from FamilyParameterModel and its views.
 */
using System.Collections;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.ParaManager.Models;
using Autodesk.Revit.DB;
using Support;

namespace AlneNex.One.ParaManager.ViewModels
{
    public partial class FamilyParameterModel
    {
        public StatusBarViewModel StatusBarModel { get; set; }

        /// <summary>The rows the grid has selected.</summary>
        public IList ParameterSelections
        {
            get => SelectedItems;
            set => SelectedItems = value;
        }

        /// <summary>The number of rows the last search went over.</summary>
        public int SourceCount { get; set; }

        /// <summary>A row can be edited (renamed, ticked, exported) when its kind allows it.</summary>
        protected static bool IsAssignable(ParameterInfo parameter) => parameter.EnableState;

        protected static bool CanApplyEdit(ParameterInfo parameter) => parameter.EnableState;

        /// <summary>Records on the row whether the filter lets it through.</summary>
        protected static void SetValueCheckBoxSettingsByGrid(ParameterInfo parameter, bool isShown) => parameter.IsPassFilter = isShown;

        protected static Document GetDocument() => SessionState.Doc;

        protected static ICustomLogger GetLogger() => SessionState.LoggerInstance;
    }
}
