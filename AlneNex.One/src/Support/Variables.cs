/*
 * Static holders for the backup settings and the current Revit UI context, plus a helper that
 * searches family rows and collects rows from a grid, optionally one row per family.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Support
{
    /// <summary>
    /// Process-wide static state. MaximumBackups starts at 10, the same default that
    /// RepositorySettings uses.
    /// </summary>
    internal static class BackupSettings
    {
        internal static string BackupFolder;
        static int _maximumBackups = 10;
        internal static int MaximumBackups
        {
            get { return _maximumBackups; }
            set { _maximumBackups = value; }
        }
    }

    /// <summary>
    /// These statics are null until the add-in assigns them, so code that reads them needs them set
    /// first.
    /// </summary>
    internal static class RevitContext
    {
        static ElementId _activeViewID;
        static UIDocument _CurrentUiDocument;
        static UIApplication _CurrentUiControlledApplication;

        internal static ElementId ActiveViewID
        {
            get { return RevitContext._activeViewID; }
            set { RevitContext._activeViewID = value; }
        }

        internal static UIDocument CurrentUiDocument
        {
            get { return RevitContext._CurrentUiDocument; }
            set { RevitContext._CurrentUiDocument = value; }
        }

        internal static UIApplication CurrentUiControlledApplication
        {
            get { return RevitContext._CurrentUiControlledApplication; }
            set { RevitContext._CurrentUiControlledApplication = value; }
        }
    }

    internal partial class FamilyGridSearch 
    {
        private readonly UIDocument _uiDoc;

        public FamilyGridSearch(UIDocument uidoc) 
        {
            _uiDoc = uidoc;
        }

        public bool IsSelectionAvailable() 
        {
            return _uiDoc.Selection.GetElementIds().Count > 0;
        }

		/// <summary>
		/// Searches the actual family's text when SelectedOption equals WhereToSearch.ActualFamily,
		/// and the row's own text otherwise. A case-sensitive search uses a plain Contains; any
		/// other search goes through StringUtility.ContainsIgnoreCase.
		/// </summary>
		public bool SearchInProperties(FamilyTypeInfo fInfo, string textToSearch, bool isCaseSentive, string SelectedOption)
		{
			String stringToSearch = SelectedOption == LangDictFR.FamilyName ? fInfo.FamilyInfo.Name : fInfo.TypeName;
			if (isCaseSentive) return stringToSearch.Contains(textToSearch);
			return stringToSearch.IndexOf(textToSearch, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Collects rows in grid order, from all items or only the selected ones. In ActualFamily
		/// mode, a row whose ActualFamily.FamilyId has already been seen is skipped, so only the
		/// first row of each family is kept: family ids 5, 5, 7 keep rows one and three. In any
		/// other mode every row is kept.
		/// </summary>
		public List<FamilyTypeInfo> FetchGridItems(DataGrid dgfamilyTypeInfo, string SelectedOption, bool selectedOnly = false)
		{
			List<FamilyTypeInfo> itemsSource = new List<FamilyTypeInfo>();

			var items = selectedOnly ? dgfamilyTypeInfo.SelectedItems : dgfamilyTypeInfo.Items;

			List<long> processedFamilies = new List<long>();
			// The foreach casts every grid item to FamilyTypeInfo, so an item of any other type
			// throws InvalidCastException.
			foreach (FamilyTypeInfo item in items)
            {
				if (SelectedOption == LangDictFR.FamilyName && processedFamilies.Contains(item.FamilyInfo.ElementId))
                {
					continue;
				}

				processedFamilies.Add(item.FamilyInfo.ElementId);
				itemsSource.Add(item);
			}

			return itemsSource;
		}
	}
}
