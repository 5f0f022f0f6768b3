/*
 * Turns fixed "TG-" resource keys into display texts for the spreadsheet-import commands by
 * calling LangValueManager.GetDictValue on every property read. Nothing is cached in this class,
 * so a change in what the lookup returns shows at the next read. The properties from
 * PushButtonTooltip through CannotOpenFile catch any exception from the lookup and return a
 * built-in English text. Those from Source onward have no such guard, so the lookup's exception
 * reaches the reader. Several fallbacks are composite-format patterns with a {0} slot or contain
 * \n line breaks, and callers use them as they are. The class keeps no state, so its properties
 * can be read in any order and from any caller.
 */
using System;
using System.Linq;

namespace AlneNex.One.LanguageDictionary
{
    public static class LangDictTG
    {
        #region PushButton and ContextMenu Common-Items
        /// <summary>
        /// The catch takes every exception type, not only a missing key, so a failing lookup of any
        /// kind still yields the English tooltip sentence rather than an error.
        /// </summary>
        public static string PushButtonTooltip
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-PushButtonTooltip");
                }
                catch (Exception)
                {
                    return "Allows you to import an existing Excel spreadsheet directly to Revit.";
                }
            }
        }

        /// <summary>
        /// The property name is singular but the key it reads, TG-BatchActions, is plural, so a
        /// search for the key by property name will not find it.
        /// </summary>
        public static string BatchAction
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-BatchActions");
                }
                catch (Exception)
                {
                    return "Batch Actions";
                }
            }
        }

        /// <summary>
        /// Batch form of UpdateSingle: both the key and the fallback say "Views", while
        /// UpdateSingle's fallback is only the verb "Update".
        /// </summary>
        public static string UpdateViews
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateViews");
                }
                catch (Exception)
                {
                    return "Update Views";
                }
            }
        }

        /// <summary>
        /// Same wording as UpdateViews with a parenthesized qualifier added; the key adds the
        /// DataOnly suffix in the same way UpdateSingleDataOnly extends UpdateSingle.
        /// </summary>
        public static string UpdateViewsDataOnly
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateViewsDataOnly");
                }
                catch (Exception)
                {
                    return "Update Views (Data only)";
                }
            }
        }

        /// <summary>
        /// Batch label whose single-item partner is RecreateSingle; RecreateSchedule further down
        /// is a separate key that has no fallback.
        /// </summary>
        public static string RecreateViews
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-RecreateViews");
                }
                catch (Exception)
                {
                    return "Recreate Views";
                }
            }
        }

        /// <summary>
        /// Batch label paired with DuplicateSingle; both return English text on any lookup
        /// exception.
        /// </summary>
        public static string DuplicateViews
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-DuplicateViews");
                }
                catch (Exception)
                {
                    return "Duplicate Views";
                }
            }
        }

        /// <summary>
        /// The fallback puts both choices in one label, separated by a slash;
        /// MsgSaveYourProjectFirst's fallback ties the relative form to a project that has already
        /// been saved.
        /// </summary>
        public static string AbsoluteRelativePath
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-AbsoluteRelativePath");
                }
                catch (Exception)
                {
                    return "Absolute/Relative Path";
                }
            }
        }

        /// <summary>
        /// Plural label; its single-item partner OpenFileSingle reads a key ending in -Single and
        /// falls back to "Open File".
        /// </summary>
        public static string OpenFiles
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-OpenFiles");
                }
                catch (Exception)
                {
                    return "Open Files";
                }
            }
        }

        /// <summary>
        /// Plural label; its single-item partner OpenFolderSingle reads a key ending in -Single and
        /// falls back to "Open Folder".
        /// </summary>
        public static string OpenFolders
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-OpenFolders");
                }
                catch (Exception)
                {
                    return "Open Folders";
                }
            }
        }

        /// <summary>
        /// Batch delete label; MsgSureToDeleteTables holds the matching confirmation question, and
        /// DeleteSingle holds the one-item label.
        /// </summary>
        public static string DeleteViews
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-DeleteViews");
                }
                catch (Exception)
                {
                    return "Delete Views";
                }
            }
        }

        /// <summary>
        /// The fallback keeps "from" in lower case, unlike UpdateViewFrom's "Update View From" and
        /// the capitalized 'Update From' quoted inside WorksheetRegionNotFound's fallback.
        /// </summary>
        public static string UpdateFrom
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateFrom");
                }
                catch (Exception)
                {
                    return "Update from";
                }
            }
        }

        /// <summary>
        /// A separate key from TG-UpdateFrom, so changing one entry's text does not change the
        /// other.
        /// </summary>
        public static string UpdateViewFrom
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateViewFrom");
                }
                catch (Exception)
                {
                    return "Update View From";
                }
            }
        }
        #endregion

        #region Context Menu Item-Names
        /// <summary>
        /// The single-item labels read keys ending in -Single and fall back to the bare verb, with
        /// no noun after it.
        /// </summary>
        public static string UpdateSingle
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Update-Single");
                }
                catch (Exception)
                {
                    return "Update";
                }
            }
        }

        /// <summary>
        /// The key is TG-Update-Single-DataOnly, built from the UpdateSingle key plus a suffix; its
        /// fallback mirrors UpdateViewsDataOnly without the word "Views".
        /// </summary>
        public static string UpdateSingleDataOnly
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Update-Single-DataOnly");
                }
                catch (Exception)
                {
                    return "Update (Data only)";
                }
            }
        }

        public static string RecreateSingle
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Recreate-Single");
                }
                catch (Exception)
                {
                    return "Recreate";
                }
            }
        }

        public static string DeleteSingle
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Delete-Single");
                }
                catch (Exception)
                {
                    return "Delete";
                }
            }
        }

        public static string DuplicateSingle
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Duplicate-Single");
                }
                catch (Exception)
                {
                    return "Duplicate";
                }
            }
        }

        /// <summary>
        /// The key has no -Single suffix even though the property sits among the single-item
        /// entries, and this class has no plural form of it.
        /// </summary>
        public static string OpenView
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-OpenView");
                }
                catch (Exception)
                {
                    return "Open View";
                }
            }
        }

        public static string OpenFileSingle
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-OpenFile-Single");
                }
                catch (Exception)
                {
                    return "Open File";
                }
            }
        }

        public static string OpenFolderSingle
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-OpenFolder-Single");
                }
                catch (Exception)
                {
                    return "Open Folder";
                }
            }
        }
        #endregion

        #region Progress Bar Statuses

        /// <summary>
        /// The fallback is the bare word with no ellipsis or final period, unlike the full sentence
        /// in ProgressStatusGatheringExcel.
        /// </summary>
        public static string Upgrading
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Upgrading");
                }
                catch (Exception)
                {
                    return "Upgrading";
                }
            }
        }

        /// <summary>
        /// Reads TG-CollectingData rather than a key built from the property name; the fallback
        /// contains an en dash character (U+2013), not a hyphen.
        /// </summary>
        public static string ProgressStatusGatheringExcel
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-CollectingData");
                }
                catch (Exception)
                {
                    return "Please wait – Collecting data from files.";
                }
            }
        }
        #endregion

        #region ColumnHeaders
        /// <summary>
        /// Header for the view-name column; the texts below in this region supply the total and the
        /// per-category header words.
        /// </summary>
        public static string ViewNameColumnHeader
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ViewName");
                }
                catch (Exception)
                {
                    return "View Name";
                }
            }
        }

        /// <summary>
        /// The fallback is the single word "Total", with no count attached inside the text.
        /// </summary>
        public static string TotalText
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Total");
                }
                catch (Exception)
                {
                    return "Total";
                }
            }
        }

        /// <summary>
        /// Plural category header; its singular "... View" form is LegendView in the Results
        /// region.
        /// </summary>
        public static string LegendsText
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Legends");
                }
                catch (Exception)
                {
                    return "Legends";
                }
            }
        }

        /// <summary>
        /// Plural category header; its singular form is ScheduleView in the Results region.
        /// </summary>
        public static string SchedulesText
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Schedules");
                }
                catch (Exception)
                {
                    return "Schedules";
                }
            }
        }

        /// <summary>
        /// Unlike Legends and Schedules, the fallback stays singular ("Drafting"); the view form is
        /// DraftingView.
        /// </summary>
        public static string DraftingText
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Drafting");
                }
                catch (Exception)
                {
                    return "Drafting";
                }
            }
        }

        /// <summary>
        /// Unlike the other category headers, this one has no matching "... View" text among the
        /// Results properties.
        /// </summary>
        public static string StagingText
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Staging");
                }
                catch (Exception)
                {
                    return "Staging";
                }
            }
        }
        #endregion

        #region Message Box Strings
        /// <summary>
        /// The \n in the fallback breaks the message into two lines after "another view".
        /// </summary>
        public static string MsgViewTypeUnAllowed
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-ViewTypeUnAllowed");
                }
                catch (Exception)
                {
                    return "Sorry but you cannot change to this view type because another view\nwith the same type and name already exists.";
                }
            }
        }

        /// <summary>
        /// The fallback is a yes/no question, so it reads as a confirmation prompt rather than a
        /// plain notice.
        /// </summary>
        public static string MsgSureToDeleteTables
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-SureToDeleteTables");
                }
                catch (Exception)
                {
                    return "Are you sure you want to delete the selected tables?";
                }
            }
        }

        /// <summary>
        /// The fallback has no final period, unlike most of the other message texts in this region.
        /// </summary>
        public static string MsgSaveYourProjectFirst
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-SaveYourProjectFirst");
                }
                catch (Exception)
                {
                    return "In order to view the relative path please save your project first";
                }
            }
        }

        public static string MsgFileNotFound
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-FileNotFound");
                }
                catch (Exception)
                {
                    return "File not found.";
                }
            }
        }

        public static string MsgFolderNotFound
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-FolderNotFound");
                }
                catch (Exception)
                {
                    return "Folder not found.";
                }
            }
        }

        public static string MsgViewNotFound
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-ViewNotFound");
                }
                catch (Exception)
                {
                    return "View not found.";
                }
            }
        }

        /// <summary>
        /// The \n splits the fallback question into two lines after "may take".
        /// </summary>
        public static string MsgConfirmTakeLongTime
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-ConfirmTakeLongTime");
                }
                catch (Exception)
                {
                    return "Your range is too big. This operation may take\na long time or fail, do you want to proceed?";
                }
            }
        }

        /// <summary>
        /// Fallback confirms success; it takes no placeholder, so it can be shown without
        /// formatting.
        /// </summary>
        public static string MsgChangesApplied
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-ChangesApplied");
                }
                catch (Exception)
                {
                    return "Changes applied successfully to the model.";
                }
            }
        }

        /// <summary>
        /// Covers a missing name; MsgInvalidTableName returns the identical English fallback from a
        /// different key, so the two texts can diverge only through the resource entries.
        /// </summary>
        public static string MsgTableNameInvalid_Null
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-TableNameInvalid-Null");
                }
                catch (Exception)
                {
                    return "Please enter valid Table Name.";
                }
            }
        }

        /// <summary>
        /// Covers a name with a leading or trailing space; the texts for an empty name and for a
        /// duplicate name are separate properties.
        /// </summary>
        public static string MsgTableNameInvalid_Space
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-TableNameInvalid-Space");
                }
                catch (Exception)
                {
                    return "The Table name cannot start or end with a space.";
                }
            }
        }


        /// <summary>
        /// The fallback is a pattern: formatting it with ScheduleView's fallback gives "A Schedule
        /// View with the same name already exists.", and with View's lower-case fallback gives "A
        /// view with the same name already exists.".
        /// </summary>
        public static string MsgNameAlreadyExists
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-NameAlreadyExists");
                }
                catch (Exception)
                {
                    return "A {0} with the same name already exists.";
                }
            }
        }

        public static string MsgTryAgainWithOneView
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-TryAgainWithOneView");
                }
                catch (Exception)
                {
                    return "Select at least one View and try again.";
                }
            }
        }

        /// <summary>
        /// In the C# literal, \\ is one backslash, so the text shows \:{}[]|;&lt;&gt;?`~. The
        /// fallback contains literal braces, so passing it to string.Format as a pattern would
        /// raise a FormatException unless the braces are doubled.
        /// </summary>
        public static string MsgContainSpecialCharacters
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-ContainSpecialCharacters");
                }
                catch (Exception)
                {
                    return "Name cannot contain any of the following characters: \\:{}[]|;<>?`~";
                }
            }
        }

        /// <summary>
        /// One of four "Please enter/select valid ..." prompts, for the file path, sheet name,
        /// region and table name; each reads its own key.
        /// </summary>
        public static string MsgInvalidFilePath
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-InvalidFilePath");
                }
                catch (Exception)
                {
                    return "Please enter valid file path.";
                }
            }
        }

        public static string MsgInvalidSheetName
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-InvalidSheetName");
                }
                catch (Exception)
                {
                    return "Please select valid Sheet Name.";
                }
            }
        }

        public static string MsgInvalidRegion
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-InvalidRegion");
                }
                catch (Exception)
                {
                    return "Please select valid Region.";
                }
            }
        }

        /// <summary>
        /// Same English fallback as MsgTableNameInvalid_Null, but read from the
        /// TG-Msg-InvalidTableName key.
        /// </summary>
        public static string MsgInvalidTableName
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-InvalidTableName");
                }
                catch (Exception)
                {
                    return "Please enter valid Table Name.";
                }
            }
        }

        /// <summary>
        /// The "s" after {0} pluralizes the inserted word: with LegendView's fallback the result is
        /// "Already Table with same name exists in Legend Views.".
        /// </summary>
        public static string MsgTableNameExists
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-TableNameExists");
                }
                catch (Exception)
                {
                    return "Already Table with same name exists in {0}s.";
                }
            }
        }

        /// <summary>
        /// A {0} pattern: with DraftingView's fallback it gives "Already Drafting View with same
        /// name exists.".
        /// </summary>
        public static string MsgViewTypeNameExists
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Msg-ViewTypeNameExists");
                }
                catch (Exception)
                {
                    return "Already {0} with same name exists.";
                }
            }
        }
        #endregion

        #region Results
        /// <summary>
        /// Results texts with fallbacks; Creating, Deleting and Updating fall back to bare present
        /// participles with no object or punctuation.
        /// </summary>
        public static string Creating
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Creating");
                }
                catch (Exception)
                {
                    return "Creating";
                }
            }
        }

        public static string Deleting
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Deleting");
                }
                catch (Exception)
                {
                    return "Deleting";
                }
            }
        }

        public static string Updating
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Updating");
                }
                catch (Exception)
                {
                    return "Updating";
                }
            }
        }

        /// <summary>
        /// The only fallback in lower case, so it reads naturally when inserted into the middle of
        /// a {0} pattern such as MsgNameAlreadyExists.
        /// </summary>
        public static string View
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-View");
                }
                catch (Exception)
                {
                    return "view";
                }
            }
        }

        /// <summary>
        /// Title-case fallback, so it fits the {0} slot of MsgViewTypeNameExists or
        /// MsgTableNameExists.
        /// </summary>
        public static string LegendView
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-LegendView");
                }
                catch (Exception)
                {
                    return "Legend View";
                }
            }
        }

        /// <summary>
        /// Title-case fallback; in the "{0}s" slot of MsgTableNameExists it becomes "Schedule
        /// Views".
        /// </summary>
        public static string ScheduleView
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ScheduleView");
                }
                catch (Exception)
                {
                    return "Schedule View";
                }
            }
        }

        /// <summary>
        /// Title-case fallback; the plural column header for this category is DraftingText.
        /// </summary>
        public static string DraftingView
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-DraftingView");
                }
                catch (Exception)
                {
                    return "Drafting View";
                }
            }
        }

        /// <summary>
        /// The first of five update-state descriptions, for a modified view; none of their
        /// fallbacks ends with a period.
        /// </summary>
        public static string UpdateStatesModified
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateStatesModified");
                }
                catch (Exception)
                {
                    return "Modification were happened in the view";
                }
            }
        }

        /// <summary>
        /// State text for a view that is duplicated from another sheet.
        /// </summary>
        public static string UpdateStatesToDuplicate
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateStatesToDuplicate");
                }
                catch (Exception)
                {
                    return "View is duplicated from another sheet";
                }
            }
        }

        /// <summary>
        /// State text for a view that is marked to be removed when the operation runs.
        /// </summary>
        public static string UpdateStatesToTrash
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateStatesToTrash");
                }
                catch (Exception)
                {
                    return "View will be deleted after execution";
                }
            }
        }

        /// <summary>
        /// State text for a view that does not yet exist in the model and will be created.
        /// </summary>
        public static string UpdateStatesToAdd
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateStatesToAdd");
                }
                catch (Exception)
                {
                    return "New view to be created in model";
                }
            }
        }

        /// <summary>
        /// State text for a view that is created and updated; UpdateStatesUpdatedWithOutOfDate is a
        /// separate key that has no fallback.
        /// </summary>
        public static string UpdateStatesUpdated
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateStatesUpdated");
                }
                catch (Exception)
                {
                    return "View is created and updated in model";
                }
            }
        }

        /// <summary>
        /// A short fragment without a period; MsgFileNotFound and MsgFolderNotFound are separate
        /// keys whose fallbacks end in periods.
        /// </summary>
        public static string PathNotFound
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-PathNotFound");
                }
                catch (Exception)
                {
                    return "Path not found";
                }
            }
        }

        /// <summary>
        /// The fallback quotes the option as 'Update From', while UpdateFrom's own fallback is
        /// "Update from", so the quoted name and the menu label differ in letter case in English.
        /// </summary>
        public static string WorksheetRegionNotFound
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-WorksheetRegionNotFound");
                }
                catch (Exception)
                {
                    return "No worksheet region found, please use the 'Update From' option to fix this.";
                }
            }
        }

        /// <summary>
        /// Differs from WorksheetRegionNotFound: this text covers a region that was chosen but no
        /// longer exists, and gives no hint about the remedy.
        /// </summary>
        public static string SelectedWorksheetRegionNotFound
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-SelectedWorksheetRegionNotFound");
                }
                catch (Exception)
                {
                    return "Selected worksheet region doesn't exist.";
                }
            }
        }

        /// <summary>
        /// The fallback tells the user that the view was left unchanged when nothing could be read
        /// from the source.
        /// </summary>
        public static string NoDataReadFromSource
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-NoDataReadFromSource");
                }
                catch (Exception)
                {
                    return "No data could be read from the source file, so this view was left unchanged.";
                }
            }
        }

        /// <summary>
        /// ViewExists and KeynoteExists share the sentence pattern but read separate keys.
        /// </summary>
        public static string ViewExists
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ViewExists");
                }
                catch (Exception)
                {
                    return "View exists with same name and type.";
                }
            }
        }

        public static string KeynoteExists
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-KeynoteExists");
                }
                catch (Exception)
                {
                    return "Keynote exists with same name and type.";
                }
            }
        }

        /// <summary>
        /// The last property with a try/catch; it falls back to an English sentence naming the
        /// file-in-use cause.
        /// </summary>
        public static string CannotOpenFile
        {
            get
            {
                try
                {
                    return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-CannotOpenFile");
                }
                catch (Exception)
                {
                    return "Cannot open the file, because it is used by another program.";
                }
            }
        }

        /// <summary>
        /// Has no fallback, so a dialog that reads this property must be prepared for it to throw
        /// when the lookup fails.
        /// </summary>
        public static string Source
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Source");
            }
        }

        /// <summary>
        /// Reads the TG-Type key, not TG-Import, so a rename on either side alone breaks the link
        /// to the resource entry.
        /// </summary>
        public static string Import
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Type");
            }
        }


        /// <summary>
        /// The label and the warning for unlinking are separate keys; both are read without a
        /// guard.
        /// </summary>
        public static string UnlinkView
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UnlinkView");
            }
        }

        public static string UnlinkedViewWarning
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UnlinkedViewWarning");
            }
        }

        /// <summary>
        /// Message for unsaved style-mapping changes on exit; StyleMappingReport reads a separate
        /// key.
        /// </summary>
        public static string MsgUnsavedStyleMappingChangesOnExit
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-MsgUnsavedStyleMappingChangesOnExit");
            }
        }

        /// <summary>
        /// UsedRange and PrintArea are two distinct keys; RegionOrPageSelection and EnterValidPages
        /// read further entries of their own.
        /// </summary>
        public static string UsedRange
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UsedRange");
            }
        }

        public static string PrintArea
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-PrintArea");
            }
        }

        public static string EnterValidPages
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-EnterValidPages");
            }
        }

        public static string RegionOrPageSelection
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-RegionOrPageSelection");
            }
        }

        public static string ViewScaleRangeWarning
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ViewScaleRangeWarning");
            }
        }

        public static string ReadingFiles
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ReadingFiles");
            }
        }

        public static string ChangeFolder
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ChangeFolder");
            }
        }

        public static string ReloadFrom
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ReloadFrom");
            }
        }

        public static string UpdatingFolder
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdatingFolder");
            }
        }

        public static string WorksheetNotExists
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-WorksheetNotExists");
            }
        }

        public static string RegionNotExists
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-RegionNotExists");
            }
        }

        /// <summary>
        /// A single unguarded key for unsupported subscript or superscript text.
        /// </summary>
        public static string UnsupportedSubOrSuperscriptText
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UnsupportedSubOrSuperscriptText");
            }
        }

        /// <summary>
        /// RecreateSchedule and UpdateDataOnly each have a companion key formed by appending
        /// Tooltip; the label and the tooltip must be kept in step separately.
        /// </summary>
        public static string RecreateSchedule
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-RecreateSchedule");
            }
        }

        public static string PreserveRevitColumnRowSize
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-PreserveRevitColumnRowSize");
            }
        }

        public static string UpdateDataOnly
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateDataOnly");
            }
        }

        public static string RecreateScheduleTooltip
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-RecreateScheduleTooltip");
            }
        }

        public static string UpdateDataOnlyTooltip
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateDataOnlyTooltip");
            }
        }

        /// <summary>
        /// The color-handling options are five separate keys, and ConvertToGrayscale below is yet
        /// another entry distinct from ConvertColorsToGrayscale.
        /// </summary>
        public static string ConvertAllColorsToBlack
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ConvertAllColorsToBlack");
            }
        }

        public static string KeepWhiteAndGrays
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-KeepWhiteAndGrays");
            }
        }

        public static string ConvertColorsToGrayscale
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ConvertColorsToGrayscale");
            }
        }

        public static string RemoveAllBackgrounds
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-RemoveAllBackgrounds");
            }
        }

        public static string KeepGraysRemoveColors
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-KeepGraysRemoveColors");
            }
        }

        /// <summary>
        /// A different key from TG-ConvertColorsToGrayscale, so editing one resource text leaves
        /// the other unchanged.
        /// </summary>
        public static string ConvertToGrayscale
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-ConvertToGrayscale");
            }
        }

        /// <summary>
        /// Solid and Gridlines are short unguarded labels, each read from its own key.
        /// </summary>
        public static string Solid
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Solid");
            }
        }

        public static string Gridlines
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Gridlines");
            }
        }


        /// <summary>
        /// Unlike UpdateStatesUpdated, which falls back to English, this variant has no fallback
        /// and throws if the lookup fails.
        /// </summary>
        public static string UpdateStatesUpdatedWithOutOfDate
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-UpdateStatesUpdatedWithOutOfDate");
            }
        }

        public static string StyleMappingReport
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-StyleMappingReport");
            }
        }

        /// <summary>
        /// Line and Text are one-word labels; Text is a static property of this class and has no
        /// connection to any string member.
        /// </summary>
        public static string Line
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Line");
            }
        }

        public static string Text
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("TG-Text");
            }
        }


        #endregion

    }
}
