/*
 * Supplies the display texts for the spreadsheet sync and panel schedule export/import tools as
 * static string properties that are resolved again on every read. Try/catch getters chain
 * CultureProvider.GetCurrent, KeyLocator.Locate and ValueReader.Read and return a built-in English
 * literal when any step throws. Expression-bodied getters pass a key with an English default to
 * ResourceWithDefault.GetValue. Two getters pass only a key to TextResources.GetText. Nothing is stored, so
 * reads need no order.
 */
using App.Metadata;
using System;


namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// Language Dictionary for SheetLink
    /// </summary>
    public static class LangDictSL
    {
        #region [Push Button Tool Tips]
        /// <summary>
        /// Gets the Tooltip text for Push Button for Sheet Data Synchronization.
        /// </summary>
        public static string PushButtonTooltipSheetLink
        {
            get
            {
                // Any exception from the culture, locate or read step is caught and replaced with
                // the English tooltip below.
                try
                {
                    // "SL-" keys belong to the sync tool, and the resource entry must use exactly
                    // this key.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-PushButtonTooltipSheetLink"));
                }
                catch (Exception)
                {
                    return "Easily synchronize the model data back and forth between Revit and Excel spreadsheets.";
                }
            }
        }

        /// <summary>
        /// Gets the Tooltip text for Push Button for Panel Schedule Synchronization.
        /// </summary>
        public static string PushButtonTooltipPanelLink
        {
            get
            {
                try
                {
                    // Tooltip for the panel schedule export/import button, using the same lookup
                    // and fallback pattern.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-PushButtonTooltipPanelLink"));
                }
                catch (Exception)
                {
                    return "Export/Import Panel Schedules.";
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the Value when Property not found.
        /// </summary>
        public static string PropertyNotFound
        {
            get
            {
                try
                {
                    // Error text for a value that cannot be written because the target parameter
                    // is missing.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-PropertyNotFound"));
                }
                catch (Exception)
                {
                    return "Unable to change value - Revit Property parameter not found.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when a Linked Element cannot be updated.
        /// </summary>
        public static string LinkedElementNotUpdated
        {
            get
            {
                try
                {
                    // Reported when a linked element is chosen for update, which the text says
                    // cannot be done.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-LinkedElementNotUpdated"));
                }
                catch (Exception)
                {
                    return "Linked element cannot be updated.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when Element not found.
        /// </summary>
        public static string ElementNotFound
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-ElementNotFound"));
                }
                catch (Exception)
                {
                    return "Element not found in document.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when Phase column not found
        /// </summary>
        public static string ColumnNotFound
        {
            get
            {
                try
                {
                    // Reported when the phase column is missing; the two messages below cover an
                    // empty phase value and a phase name that is not in the document.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-ColumnNotFound"));
                }
                catch (Exception)
                {
                    return "Phase column not found.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when Phase column value is empty
        /// </summary>
        public static string PhaseValueEmpty
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-PhaseValueEmpty"));
                }
                catch (Exception)
                {
                    return "Phase value cannot be empty.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when phase does not exist in revit
        /// </summary>
        public static string PhaseNotExist
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-PhaseNotExist"));
                }
                catch (Exception)
                {
                    return "Phase does not exist in the document.";
                }
            }
        }

        /// <summary>
        /// Gets the Value for modifying hidden cell.
        /// </summary>
        public static string HiddenCellModified
        {
            get
            {
                try
                {
                    // Shown when imported data no longer matches the mapping data the tool keeps
                    // in hidden cells.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-HiddenCellModified"));
                }
                catch (Exception)
                {
                    // The literals are joined with + at compile time into one string; "\n\n"
                    // leaves a blank line between the problem and its cause, and the text says
                    // that one hidden column and one hidden row must stay untouched.
                    return "The structure of the Excel file has been modified, and the data is not valid to update the model." +
                            "\n\n" +
                            "Potential cause:\n" +
                            "SheetLink uses 1 hidden column and 1 hidden row to store data useful for mapping." +
                            "This data must not be modified. The issue was probably caused by using the Find&Replace functionality without selecting a closed range of cells. " +
                            "To prevent breaking the data structure, select only the cells you want to modify before running the Find & Replace command.";
                }
            }
        }

        /// <summary>
        /// Gets the Reset value of button content in activity window.
        /// </summary>
        public static string ResetValues
        {
            get
            {
                try
                {
                    // Button caption in the activity window for resetting values.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-ResetValues"));
                }
                catch (Exception)
                {
                    return "Reset Values";
                }
            }
        }

        /// <summary>
        /// Gets the ConfirmBefore Closing Window in Activity Window
        /// </summary>
        public static string ConfirmBeforeClosingWindow
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SL-ConfirmBeforeClosingWindow"));
                }
                catch (Exception)
                {
                    // The fallback uses typographic apostrophes, so it differs from text typed
                    // with plain quotes.
                    return "There’s an import operation in progress. If you close the application now, you’ll lose your changes. Are you sure you want to close it?";
                }
            }
        }

        /// <summary>
        /// Provides UI label for Excel worksheets progress bar info
        /// </summary>
        public static string ProgressExcelWorkSheet
        {
            // {0} is the current sheet and {1} the total; for example 2 and 5 give "[2/5 sheets]".
            get => ResourceWithDefault.GetValue("SL-ProgressExcelWorkSheet", "[{0}/{1} sheets]");
        }

        /// <summary>
        /// Provides UI label for collecting changes progress bar info
        /// </summary>
        public static string ProgressCollectingChanges
        {
            // {0} takes a leading label, and the progress text reads "… collecting changes".
            get => ResourceWithDefault.GetValue("SL-ProgressCollectingChanges", "{0} collecting changes");
        }

        /// <summary>
        /// Provides UI label for updating changes progress bar info
        /// </summary>
        public static string ProgressUpdatingChanges
        {
            get => ResourceWithDefault.GetValue("SL-ProgressUpdatingChanges", "{0} updating changes");
        }

        /// <summary>
        /// Provides UI label for element and updating changes progressbar info
        /// </summary>
        public static string ProgressUpdatingChangeInElements
        {
            // Three placeholders: a label, the current element and the element count, e.g.
            // "Walls", 40, 120 give "Walls updating changes [40/120 elements]".
            get => ResourceWithDefault.GetValue("SL-ProgressUpdatingChangeInElements", "{0} updating changes [{1}/{2} elements]");
        }

        /// <summary>
        /// Provides UI label for reading values in category progress bar info
        /// </summary>
        public static string ProgressReadingValueInCategories
        {
            // Same pattern for categories: a label, then the current and total counts, e.g.
            // "Reading", 3, 10 give "Reading [3/10 categories]".
            get => ResourceWithDefault.GetValue("SL-ProgressReadingValueInCategories", "{0} [{1}/{2} categories]");
        }

        /// <summary>
        /// Provides UI label for reading values in Element progress bar info
        /// </summary>
        public static string ProgressReadingValueInElements
        {
            get => ResourceWithDefault.GetValue("SL-ProgressReadingValueInElements", "{0} [{1}/{2} elements]");
        }

        /// <summary>
        /// Gets the message for Duplicate element exchange params.
        /// </summary>
        public static string DuplicateElementOnImport
        {
            // Key-only lookup through TextResources with no English literal here, so what a
            // missing key yields depends on TextResources alone; the next getter works the same
            // way.
            get => TextResources.GetText("SL-DuplicateElementOnImport");
        }

        /// <summary>
        /// Gets the message for Element is not owned by user.
        /// </summary>
        public static string ElementIsNotOwnedByuser
        {
            get => TextResources.GetText("SL-ElementIsNotOwnedByuser");
        }

        /// <summary>
        /// Gets the Value when Drafting view is there.
        /// </summary>
        public static string Drafting
        {
            // Short labels that tell drafting content apart from model content, each with its
            // English default passed to ResourceWithDefault.GetValue.
            get => ResourceWithDefault.GetValue("SL-Drafting", "Drafting");
        }

        /// <summary>
        /// Gets the Model.
        /// </summary>
        public static string Model
        {
            get => ResourceWithDefault.GetValue("SL-Model", "Model");
        }

    }
}
