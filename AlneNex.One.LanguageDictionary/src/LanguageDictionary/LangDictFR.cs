/*
 * Serves the family tool's window text: family browsing and category filters, family export and
 * import, find-and-replace and prefix/suffix editing, rule definitions, health checks and workset
 * creation. Each static getter passes an FR- key to GetLangstr, and most also pass English text.
 * AnalyticalModel, FileSize and Revit2027CrashWarning pass only the key. Several texts are
 * composite format strings whose numbered slots the caller fills, and the message texts use an
 * FR-Msg- key prefix. Nothing is cached, so every read of a property makes a new GetLangstr call.
 */
using Autodesk.Revit.DB;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using static AlneNex.One.LanguageDictionary.LangCore;
using static AlneNex.One.LanguageDictionary.LangDictCommon;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// All members are getter-only properties with no backing field, so reading one changes no
    /// state in this class and reading order does not matter.
    /// </summary>
    public static class LangDictFR
    {
        public static string PushButtonTooltip { get => GetLangstr("FR-PushButtonTooltip", "Helps you to quickly manage your Revit families."); }
        public static string AllFamilies { get => GetLangstr("FR-AllFamilies", "All Families"); }
        public static string SelectedFamilies { get => GetLangstr("FR-SelectedFamilies", "Selected Families"); }
        public static string Preferences { get => GetLangstr("FR-Preferences", "Preferences"); }
        public static string SelectFamilyCategory { get => GetLangstr("FR-SelectFamilyCategory", "Select Family Category"); }
        public static string ByCategories { get => GetLangstr("FR-ByCategories", "By Categories"); }
        public static string ByFamNTypeName { get => GetLangstr("FR-ByFamNTypeName", "By Family Name and Type Name"); }
        public static string FamilyName { get => GetLangstr("FR-FamilyName", "Family Name"); }
        public static string FamNTypeName { get => GetLangstr("FR-FamNTypeName", "Family And Type Name"); }
        /// <summary>
        /// The angle brackets set this text apart from plain words such as the AllBtn text below.
        /// Because All and AllBtn use separate keys, each can be translated on its own.
        /// </summary>
        public static string All { get => GetLangstr("FR-All", "<All>"); }
        public static string AllBtn { get => GetLangstr("FR-AllBtn", "All"); }
        public static string Model { get => GetLangstr("FR-Model", "Model"); }
        public static string Annotation { get => GetLangstr("FR-Annotation", "Annotation"); }
        public static string Internal { get => GetLangstr("FR-Internal", "Internal"); }
        /// <summary>
        /// No English text is passed here, so the result depends wholly on what GetLangstr returns
        /// for this key alone.
        /// </summary>
        public static string AnalyticalModel { get => GetLangstr("FR-AnalyticalModel"); }
        public static string RepositoryName { get => GetLangstr("FR-RepositoryName", "Repository Name"); }
        public static string Location { get => GetLangstr("FR-Location", "Location"); }
        public static string HideUnCheckedCat { get => GetLangstr("FR-HideUnCheckedCat", "Hide un-checked categories"); }
        /// <summary>
        /// This text is bracketed in the same way as All above.
        /// </summary>
        public static string Custom { get => GetLangstr("FR-Custom", "<Custom>"); }
        public static string SelectFamToBeExported { get => GetLangstr("FR-SelectFamToBeExported", "Select Families To Be Exported"); }
        public static string FamiliesActionsCompleted { get => GetLangstr("FR-FamiliesActionsCompleted", "Checks completed."); }
        public static string FamiliesExportCompleted { get => GetLangstr("FR-FamiliesExportCompleted", "Families have been exported."); }
        public static string FamiliesImportCompleted { get => GetLangstr("FR-FamiliesImportCompleted", "Families have been imported."); }
        /// <summary>
        /// A composite format string with three slots. Formatted with 120, 8 and 15, it reads "120
        /// families selected in 8 categories | Families selected to export 15". A translation must
        /// not add a slot numbered beyond the three arguments, because string.Format throws
        /// FormatException for such an index.
        /// </summary>
        public static string ExportStatusMsg { get => GetLangstr("FR-ExportStatusMsg", "{0} families selected in {1} categories | Families selected to export {2}"); }
        public static string Export { get => GetLangstr("FR-Export", "Export"); }
        public static string IncludeRepo { get => GetLangstr("FR-IncludeRepo", "Include Repository"); }
        public static string HideUnCheckedRepo { get => GetLangstr("FR-HideUnCheckedRepo", "Hide un-checked repositories"); }
        public static string Version { get => GetLangstr("FR-Version", "Version"); }
        /// <summary>
        /// Two slots: the total found, then the number selected. For example, 40 and 6 give "Total
        /// number of families found is 40 | Selected to import 6 families".
        /// </summary>
        public static string ImportStatusMsg { get => GetLangstr("FR-ImportStatusMsg", "Total number of families found is {0} | Selected to import {1} families"); }
        public static string FolderNotFound { get => GetLangstr("FR-FolderNotFound", "Folder not found."); }
        public static string Import { get => GetLangstr("FR-Import", "Import"); }
        public static string ActiveView { get => GetLangstr("FR-ActiveView", "Active View"); }
        public static string Families { get => GetLangstr("FR-Families", "Families"); }
        public static string ReloadChangesFromModel { get => GetLangstr("FR-ReloadChangesFromModel", "Reloads changes from the model."); }
        public static string ExportToExcel { get => GetLangstr("FR-ExportToExcel", "Export to Excel"); }
        public static string EleIdsToCSV { get => GetLangstr("FR-EleIdsToCSV", "Element IDs to CSV"); }
        public static string LoadableFamilies { get => GetLangstr("FR-LoadableFamilies", "Loadable Families"); }
        public static string SystemFamilies { get => GetLangstr("FR-SystemFamilies", "System Families"); }
        public static string ModelGroups { get => GetLangstr("FR-ModelGroups", "Model Groups"); }
        public static string Assemblies { get => GetLangstr("FR-Assemblies", "Assemblies"); }
        public static string AllCategories { get => GetLangstr("FR-AllCategories", "All Categories"); }
        public static string TypeName { get => GetLangstr("FR-TypeName", "Type Name"); }
        public static string FindNReplace { get => GetLangstr("FR-FindNReplace", "Find and Replace"); }
        /// <summary>
        /// Find and Replace keep a trailing ellipsis while FindNext, FindAll and ReplaceAll do not.
        /// Each word has its own key, so the punctuation belongs to the stored text and not to the
        /// caller.
        /// </summary>
        public static string Find { get => GetLangstr("FR-Find", "Find..."); }
        public static string FindNext { get => GetLangstr("FR-FindNext", "Find Next"); }
        public static string FindAll { get => GetLangstr("FR-FindAll", "Find All"); }
        public static string Replace { get => GetLangstr("FR-Replace", "Replace..."); }
        public static string ReplaceAll { get => GetLangstr("FR-ReplaceAll", "Replace All"); }
        public static string PrefixSuffix { get => GetLangstr("FR-PrefixSuffix", "Prefix/Suffix"); }
        public static string Prefix { get => GetLangstr("FR-Prefix", "Prefix"); }
        public static string Selected { get => GetLangstr("FR-Selected", "Selected"); }
        public static string Suffix { get => GetLangstr("FR-Suffix", "Suffix"); }
        public static string Clear { get => GetLangstr("FR-Clear", "Clear"); }
        public static string Category { get => GetLangstr("FR-Category", "Category"); }
        public static string NoDataFound { get => GetLangstr("FR-NoDataFound", "No data found"); }
        public static string ChangesApplied { get => GetLangstr("FR-ChangesApplied", "Changes applied successfully."); }
        public static string NoChangesFound { get => GetLangstr("FR-NoChangesFound", "No Changes found."); }
        /// <summary>
        /// Follows the same two-slot pattern as ImportStatusMsg. For example, 250 and 3 give "Total
        /// number of elements found 250 | Selected 3".
        /// </summary>
        public static string EditTabStatusMsg { get => GetLangstr("FR-EditTabStatusMsg", "Total number of elements found {0} | Selected {1}"); }
        public static string WholeModel { get => GetLangstr("FR-WholeModel", "Whole Model"); }
        public static string CurrentSelection { get => GetLangstr("FR-CurrentSelection", "Current Selection"); }
        public static string NewWorkset { get => GetLangstr("FR-NewWorkset", "New Workset"); }
        public static string DefineRule { get => GetLangstr("FR-DefineRule", "Define Rule"); }
        public static string FilterBy { get => GetLangstr("FR-FilterBy", "Filter By"); }
        /// <summary>
        /// These three texts, and the four greater/less entries further down, each have their own
        /// key. Changing the wording of one comparison label leaves the others untouched.
        /// </summary>
        public static string EqualsTo { get => GetLangstr("FR-EqualsTo", "Equals To"); }
        public static string Contains { get => GetLangstr("FR-Contains", "Contains"); }
        public static string NotEqualsTo { get => GetLangstr("FR-NotEqualsTo", "Not Equals To"); }
        public static string Rule { get => GetLangstr("FR-Rule", "Rule"); }
        public static string None { get => GetLangstr("FR-None", "none"); }
        public static string Copy { get => GetLangstr("FR-Copy", "Copy"); }
        /// <summary>
        /// The English text starts mid-sentence with "is", so whatever is shown before it supplies
        /// the subject. A translation has to read correctly in that same position.
        /// </summary>
        public static string NotValidCompareMsg { get => GetLangstr("FR-NotValidCompareMsg", "is not a valid comparison for parameter of type number"); }
        public static string ProblemSavingRules { get => GetLangstr("FR-ProblemSavingRules", "Problem saving rules"); }
        public static string ErrorOccuredWhileReading { get => GetLangstr("FR-ErrorOccuredWhileReading", "Error occured while reading"); }
        public static string PleaseSaveNewTemplateMsg { get => GetLangstr("FR-PleaseSaveNewTemplateMsg", "This template was saved with a previous version of FamilyReviser and it’s not compatible with the current version. Please save a new template."); }
        public static string SureToRemoveRuleMsg { get => GetLangstr("FR-SureToRemoveRuleMsg", "Are you sure you want to remove the selected rule"); }
        public static string RuleNameCannotEmptyMsg { get => GetLangstr("FR-RuleNameCannotEmptyMsg", "Rule name cannot be empty please edit it and try again"); }
        public static string New { get => GetLangstr("FR-New", "New"); }
        public static string Open { get => GetLangstr("FR-Open", "Open"); }
        public static string Apply { get => GetLangstr("FR-Apply", "Apply"); }
        public static string RunHealthCheck { get => GetLangstr("FR-RunHealthCheck", "Run Health Check"); }
        public static string Rules { get => GetLangstr("FR-Rules", "Rules"); }
        public static string HideUnChecked { get => GetLangstr("FR-HideUnChecked", "Hide un-checked"); }
        public static string WorkSet { get => GetLangstr("FR-WorkSet", "WorkSet"); }
        public static string Count { get => GetLangstr("FR-Count", "Count"); }
        public static string NewWorksetName { get => GetLangstr("FR-NewWorksetName", "New Workset Name:"); }
        public static string VisibleInAllViews { get => GetLangstr("FR-VisibleInAllViews", "Visible in all views"); }
        public static string GatheringAllModelInstancesMsg { get => GetLangstr("FR-GatheringAllModelInstancesMsg", "Please wait... Gathering all model instances for worksets"); }
        /// <summary>
        /// One slot for the workset name. For example, "Level 2" gives "The workset Level 2 was
        /// created successfully."
        /// </summary>
        public static string WorksetCreated { get => GetLangstr("FR-WorksetCreated", "The workset {0} was created successfully."); }
        public static string WorksetNameInvalidMsg { get => GetLangstr("FR-WorksetNameInvalidMsg", "The workset name you provided is invalid or is already used by another workset"); }
        /// <summary>
        /// The Msg- segment sits inside the key string itself. This property therefore maps to
        /// "FR-Msg-EnableWorksharing", not "FR-MsgEnableWorksharing", and the same holds for the
        /// other Msg properties below.
        /// </summary>
        public static string MsgEnableWorksharing { get => GetLangstr("FR-Msg-EnableWorksharing", "Please enable worksharing for this model and try again."); }
        public static string Modifying { get => GetLangstr("FR-Modifying", "Modifying"); }
        public static string Updated { get => GetLangstr("FR-Updated", "Updated"); }
        public static string MsgRepoAdded { get => GetLangstr("FR-Msg-RepoAdded", "Repository already added"); }
        public static string MsgSureToRemoveRepo { get => GetLangstr("FR-Msg-SureToRemoveRepo", "Are you sure you want to remove the repository?"); }
        public static string MsgNameContainsInvalidPathCharacters { get => GetLangstr("FR-Msg-NameContainsInvalidPathCharacters", "Name contains invalid path characters."); }
        /// <summary>
        /// The English text states an inclusive range of 1 to 999. This getter only supplies the
        /// message and performs no range check of its own.
        /// </summary>
        public static string MsgEnterIntegerLessThanThousand { get => GetLangstr("FR-Msg-EnterIntegerLessThanThousand", "Enter an integer between 1 and 999."); }
        /// <summary>
        /// The English text states an inclusive range of 0 to 5. As with the line above, no value
        /// is checked here.
        /// </summary>
        public static string MsgEnterIntegerLessThanFive { get => GetLangstr("FR-Msg-EnterIntegerLessThanFive", "Enter an integer between 0 and 5."); }
        public static string MsgRulesWereSaved { get => GetLangstr("FR-Msg-RulesWereSaved", "Rules were saved successfully"); }
        public static string GreaterThan { get => GetLangstr("FR-GreaterThan", "Greater Than"); }
        public static string LessThan { get => GetLangstr("FR-LessThan", "Less Than"); }
        public static string GreaterThanOrEqual { get => GetLangstr("FR-GreaterThanOrEqual", "Greater Than Or Equal"); }
        public static string LessThanOrEqual { get => GetLangstr("FR-LessThanOrEqual", "Less Than Or Equal"); }
        public static string ManageWorkset { get => GetLangstr("FR-ManageWorkset", "Manage Workset"); }
        public static string ConfirmToEnableWorksharing { get => GetLangstr("FR-ConfirmToEnableWorksharing", "Worksharing is disabled. Do you want to active it?"); }
        public static string ImportExcel { get => GetLangstr("FR-ImportExcel", "Import From Excel"); }
        /// <summary>
        /// FileSize and the warning below pass only the key, as AnalyticalModel does, so no English
        /// text is supplied for either one.
        /// </summary>
        public static string FileSize { get => GetLangstr("FR-FileSize"); }
        public static string Revit2027CrashWarning { get => GetLangstr("FR-Msg-Revit2027CrashWarning"); }
        /// <summary>
        /// The \n breaks and bullet characters put each of the three conditions on its own line. A
        /// translation needs its own breaks to keep that layout.
        /// </summary>
        public static string ImportExcelWarningMessage { get => GetLangstr("FR-ImportExcelWarningMessage", "Family will be ignored if:\n• Category or ID was changed\n• Deleted from the imported file\n• Created in the imported file"); }
    }
}
