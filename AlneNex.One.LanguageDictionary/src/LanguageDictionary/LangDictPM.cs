/*
 * Serves every text of the parameter tool through a static property whose getter runs the same
 * three-step chain on each read. The chain fetches the current culture, locates the entry for a
 * fixed key in that culture, and reads that entry's value. Most getters wrap the chain in a
 * catch-all and return a fixed English wording if any step throws. The getters at the end of the
 * class instead make a single TextResources.Get call and have no wording of their own here.
 * Nothing is cached or shared between properties, so each read consults the culture again and no
 * setup or call order is needed from this class.
 */
using App.Metadata;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// Holds no fields or state, so every property stands alone. The key string passed inside a
    /// getter, not the property name, decides which entry is read. Renaming a property therefore
    /// leaves its lookup unchanged, while editing the key string points the property at a different
    /// entry.
    /// </summary>
    public static class LangDictPM
    {
        /// <summary>
        /// The catch covers GetCulture, Locate and Read together, so a failure at any of the three
        /// steps yields the English wording and never reaches the caller. A Read that completes
        /// without throwing is passed straight through, whatever it returns, null included, because
        /// only exceptions trigger the fallback. Because the chain runs on every access, a change
        /// of culture shows up the next time the property is read.
        /// </summary>
        public static string PushButtonTooltip { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PushButtonTooltip")); } catch (System.Exception) { return "Helps you to manage your Revit parameters from Model and Family environment."; } } }
        /// <summary>
        /// Each fallback is a plain C# literal, so editing it changes only what is shown when the
        /// chain throws. When the lookup succeeds, the located entry supplies the text, and the two
        /// wordings can drift apart without anything here noticing.
        /// </summary>
        public static string ChooseGroup { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ChooseGroup")); } catch (System.Exception) { return "Choose Group"; } } }
        /// <summary>
        /// Like the other count labels, this fallback has no format slot; the wording alone is
        /// returned, with no number in it.
        /// </summary>
        public static string TotalNumberOfSelectedCategories { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-TotalNumberOfSelectedCategories")); } catch (System.Exception) { return "Total number of selected categories"; } } }
        public static string CannotDeleteThisGroup { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-CannotDeleteThisGroup")); } catch (System.Exception) { return "Can't delete this group."; } } }
        public static string SureToDeleteThisGroup { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-SureToDeleteThisGroup")); } catch (System.Exception) { return "Are you sure you want to delete this group?"; } } }
        /// <summary>
        /// Short labels use the same chain. Their fallback doubles as the English label whenever
        /// culture, locate or read fails, so an empty or wrong label on screen points at what Read
        /// returned rather than at this class.
        /// </summary>
        public static string Import { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Import")); } catch (System.Exception) { return "Import"; } } }
        public static string NoChangesFound { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-NoChangesFound")); } catch (System.Exception) { return "No changes found."; } } }
        public static string ExistingGroupWithSameName { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ExistingGroupWithSameName")); } catch (System.Exception) { return "There is existing group with same name, Please select one."; } } }
        public static string TotalNumberOfParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-TotalNumberOfParameters")); } catch (System.Exception) { return "Total number of parameters"; } } }
        public static string GroupNameCannotBeEmpty { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-GroupNameCannotBeEmpty")); } catch (System.Exception) { return "Group name cannot be empty, please edit it and try again."; } } }
        public static string GroupNameAlreadyExists { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-GroupNameAlreadyExists")); } catch (System.Exception) { return "Group name already exist, please edit it and try again."; } } }
        public static string PleaseSelectOneOrMoreParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectOneOrMoreParameters")); } catch (System.Exception) { return "Please select one or more parameters"; } } }
        public static string PleaseSelectInstanceFamInTree { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectInstanceFamInTree")); } catch (System.Exception) { return "Please select instance/s of the family in the tree below."; } } }
        public static string NewParaWillBeCreatedAndConnected { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-NewParaWillBeCreatedAndConnected")); } catch (System.Exception) { return "New parameters will be created and connected with marked parameters. Do you want them to be created and connected on the instance or type level?"; } } }
        public static string PleaseSelectAFamilyInList { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectAFamilyInList")); } catch (System.Exception) { return "Please select a family type in the list below."; } } }
        public static string PleaseSelectALoadableFam { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectALoadableFam")); } catch (System.Exception) { return "Please select a loadable family."; } } }
        public static string PleaseChangeScheduleViewAbleToSelect { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseChangeScheduleViewAbleToSelect")); } catch (System.Exception) { return "Please change schedule view to be able to select elements."; } } }
        public static string PleaseFillSelectedParaGroups { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseFillSelectedParaGroups")); } catch (System.Exception) { return "Please fill selected parameters groups and try again."; } } }
        /// <summary>
        /// The fallback carries three numbered slots in order. Filled through string.Format with 4,
        /// 120 and 37, it reads "Total number of nested families 4 | parameters 120 | connected
        /// 37". A translated entry for this key has to keep the same slots: a missing one silently
        /// drops its number, and a slot past the supplied arguments makes string.Format throw a
        /// FormatException.
        /// </summary>
        public static string TotalNumberOfNestedFam { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-TotalNumberOfNestedFam")); } catch (System.Exception) { return "Total number of nested families {0} | parameters {1} | connected {2}"; } } }
        /// <summary>
        /// This key and the one below add a "ContextMenu-" segment with its own hyphen, which the
        /// property name leaves out. A search of the resource entries by property name alone will
        /// not find these two keys.
        /// </summary>
        public static string ContextMenuUnisolateFamilies { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ContextMenu-UnisolateFamilies")); } catch (System.Exception) { return "Unisolate Instances Of Highlighted Families"; } } }
        public static string ContextMenuIsolateFamilies { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ContextMenu-IsolateFamilies")); } catch (System.Exception) { return "Isolate Instances Of Highlighted Families"; } } }
        /// <summary>
        /// The "\n" escape splits the fallback into two lines. The apostrophe in it is a
        /// typographic one, not the ASCII character, which matters if this text is ever compared or
        /// searched as a string.
        /// </summary>
        public static string DuplicatedGuid { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DuplicatedGuid")); } catch (System.Exception) { return "Duplicated GUID values detected.\nPlease refer to the Excel file’s Instructions worksheet for more details."; } } }
        /// <summary>
        /// This key and the next are a pair that differ only in their last word, type versus
        /// instance. Swapping the key strings would swap the two labels without any compile-time
        /// error.
        /// </summary>
        public static string ValuesAreAlignedPerGroupType { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ValuesAreAlignedPerGroupType")); } catch (System.Exception) { return "Values are aligned per group type"; } } }
        public static string ValuesAreAlignedPerGroupInstance { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ValuesAreAlignedPerGroupInstance")); } catch (System.Exception) { return "Values can vary by group instance"; } } }
        /// <summary>
        /// The lowercase fallback is a separate key from the capitalised "Existing Parameter" label
        /// further down. Changing one wording leaves the other untouched.
        /// </summary>
        public static string Existing { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Existing")); } catch (System.Exception) { return "existing"; } } }
        public static string Modify { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Modify")); } catch (System.Exception) { return "Modify"; } } }
        public static string AdditionalAttributes { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-AdditionalAttributes")); } catch (System.Exception) { return "Additional Attributes"; } } }
        public static string Visibility { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Visibility")); } catch (System.Exception) { return "Visibility"; } } }
        public static string UserModifiable { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-UserModifiable")); } catch (System.Exception) { return "User Modifiable"; } } }
        public static string Description { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Description")); } catch (System.Exception) { return "Description"; } } }
        public static string HideWhenNoValue { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-HideWhenNoValue")); } catch (System.Exception) { return "Hide When No Value"; } } }
        public static string Groups { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Groups")); } catch (System.Exception) { return "Groups"; } } }
        public static string SureToDeleteSelectedParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-SureToDeleteSelectedParameters")); } catch (System.Exception) { return "Are you sure you want to delete the selected parameters?"; } } }
        /// <summary>
        /// These four progress words share the catch-all chain. Each has its own key, so
        /// translating one does not affect the others.
        /// </summary>
        public static string Creating { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Creating")); } catch (System.Exception) { return "Creating"; } } }
        public static string Deleting { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Deleting")); } catch (System.Exception) { return "Deleting"; } } }
        public static string Duplicating { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Duplicating")); } catch (System.Exception) { return "Duplicating"; } } }
        public static string Modifying { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Modifying")); } catch (System.Exception) { return "Modifying"; } } }
        public static string SearchFamily { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-SearchFamily")); } catch (System.Exception) { return "Search Family"; } } }
        public static string SearchFamilies { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-SearchFamilies")); } catch (System.Exception) { return "Search families..."; } } }
        public static string SearchParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-SearchParameters")); } catch (System.Exception) { return "Search parameters..."; } } }
        public static string SureToClearAllParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-SureToClearAllParameters")); } catch (System.Exception) { return "Are you sure you want to clear all parameters?"; } } }
        public static string PleaseSelectOneOrMoreFamilies { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectOneOrMoreFamilies")); } catch (System.Exception) { return "Please select one or more families."; } } }
        /// <summary>
        /// The fallback starts lowercase and ends with a space, so it reads as the middle piece of
        /// a longer sentence. Text joined after it relies on that trailing space for separation,
        /// and a translated entry without it runs the words together.
        /// </summary>
        public static string ParametersWillBeTransferredFrom { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParametersWillBeTransferredFrom")); } catch (System.Exception) { return "parameters will be transferred from "; } } }
        /// <summary>
        /// One slot: filled through string.Format with 12, the fallback reads "to 12 families".
        /// </summary>
        public static string ToSelectedFamilies { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ToSelectedFamilies")); } catch (System.Exception) { return "to {0} families"; } } }
        public static string TheNameModificationsWillBeApplied { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-TheNameModificationsWillBeApplied")); } catch (System.Exception) { return "The name modifications will be applied."; } } }
        public static string DoesNotContainTransferableParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DoesNotContainTransferableParameters")); } catch (System.Exception) { return "doesn't contain transferable parameters"; } } }
        /// <summary>
        /// Two slots, with the first placed before "parameters" and the second before "families".
        /// Filled with 3 and 5 it reads "3 parameters will be created in 5 families"; reversing the
        /// arguments would swap the counts in the sentence.
        /// </summary>
        public static string ParametersWillBeCreatedInFamilies { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParametersWillBeCreatedInFamilies")); } catch (System.Exception) { return "{0} parameters will be created in {1} families"; } } }
        /// <summary>
        /// Fixed text with literal zeros and no slots, so it needs no formatting. A translation has
        /// to spell out its own zeros.
        /// </summary>
        public static string ZeroParameterWillBeTransferredToZeroFam { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ZeroParameterWillBeTransferredToZeroFam")); } catch (System.Exception) { return "0 parameters will be transferred to 0 families"; } } }
        public static string Families { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Families")); } catch (System.Exception) { return "Families"; } } }
        public static string PleaseCheckOneOrMorePara { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseCheckOneOrMorePara")); } catch (System.Exception) { return "Please check one or more parameters first then try again."; } } }
        public static string NewGuid { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-NewGuid")); } catch (System.Exception) { return "New Guid"; } } }
        public static string Duplicate { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Duplicate")); } catch (System.Exception) { return "Duplicate"; } } }
        public static string Delete { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Delete")); } catch (System.Exception) { return "Delete"; } } }
        /// <summary>
        /// The fallback ends with a colon and has no slot, so any choices that follow it are
        /// separate texts from their own properties.
        /// </summary>
        public static string DoYouWantTo { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DoYouWantTo")); } catch (System.Exception) { return "Do You Want To:"; } } }
        public static string ClearAllModificationsInPM { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ClearAllModificationsInPM")); } catch (System.Exception) { return "Clear all modifications made on this file in ParaManager"; } } }
        public static string UnloadFileFromPM { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-UnloadFileFromPM")); } catch (System.Exception) { return "Unload file from ParaManager"; } } }
        public static string AppendToTheExistingLoadedFile { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-AppendToTheExistingLoadedFile")); } catch (System.Exception) { return "Append to the existing loaded file"; } } }
        public static string DiscardCurrentFileAndLoadThisOne { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DiscardCurrentFileAndLoadThisOne")); } catch (System.Exception) { return "Discard the current file and load this one"; } } }
        public static string DefaultGroup { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DefaultGroup")); } catch (System.Exception) { return "Default Group"; } } }
        public static string PleaseOpenSharedParameterFile { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseOpenSharedParameterFile")); } catch (System.Exception) { return "Please open shared parameter file."; } } }
        public static string ParameterDoesNotHaveSharedGroup { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterDoesNotHaveSharedGroup")); } catch (System.Exception) { return "Parameters doesn't have shared group,please fill data and try again."; } } }
        /// <summary>
        /// The fallback ends with a line break followed by a colon-terminated heading. Anything
        /// appended after it starts on the line below that heading, so a translated entry should
        /// keep the "\n" and the colon in the same place.
        /// </summary>
        public static string DuplicateGroupNamesAreNotAllowed { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DuplicateGroupNamesAreNotAllowed")); } catch (System.Exception) { return "Duplicate group names are not allowed. Delete the duplicate groups and try again.\nDuplicate groups found:"; } } }
        public static string PleaseSelectOneOrMoreParaToSave { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectOneOrMoreParaToSave")); } catch (System.Exception) { return "Please select one or more parameters to save."; } } }
        /// <summary>
        /// One slot: filled with 25, the fallback reads "File contains 25 Shared Parameters".
        /// </summary>
        public static string FileContainsSharedParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-FileContainsSharedParameters")); } catch (System.Exception) { return "File contains {0} Shared Parameters"; } } }
        public static string ParameterGroupsListCannotBeEmpty { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterGroupsListCannotBeEmpty")); } catch (System.Exception) { return "Parameter groups list can't be empty."; } } }
        public static string BatchActions { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-BatchActions")); } catch (System.Exception) { return "Batch Actions"; } } }
        public static string DuplicateParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DuplicateParameters")); } catch (System.Exception) { return "Duplicate Parameters"; } } }
        public static string DeleteParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DeleteParameters")); } catch (System.Exception) { return "Delete Parameters"; } } }
        public static string ImportExport { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ImportExport")); } catch (System.Exception) { return "Import/Export"; } } }
        /// <summary>
        /// Import and export labels each read a separate key, distinct from the plain "PM-Import"
        /// label earlier. Changing the short label leaves these wordings as they are.
        /// </summary>
        public static string ImportFromExcel { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ImportFromExcel")); } catch (System.Exception) { return "Import from Excel"; } } }
        public static string ExportToExcel { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ExportToExcel")); } catch (System.Exception) { return "Export to Excel"; } } }
        public static string ImportSharedParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ImportSharedParameters")); } catch (System.Exception) { return "Import Shared Parameters"; } } }
        public static string ExportSharedParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ExportSharedParameters")); } catch (System.Exception) { return "Export Shared Parameters"; } } }
        public static string ParameterNameCannotBeEmpty { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterNameCannotBeEmpty")); } catch (System.Exception) { return "Parameter name cannot be empty please edit it and try again."; } } }
        public static string ParameterNameExists { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterNameExists")); } catch (System.Exception) { return "Parameter name is existing, try another name."; } } }
        /// <summary>
        /// These two getters call TextResources.Get with no try/catch and no English wording in
        /// this class. Any exception Get raises reaches the caller, and the text returned,
        /// including for a culture with no matching entry, depends wholly on Get.
        /// </summary>
        public static string ParameterNameAutoRenamed => TextResources.Get("PM-ParameterNameAutoRenamed");
        public static string ParameterNameAutoRenamedOnImport => TextResources.Get("PM-ParameterNameAutoRenamedOnImport");
        /// <summary>
        /// The catch-all chain resumes here and continues until the block of TextResources.Get
        /// getters that closes the class.
        /// </summary>
        public static string Value { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-Value")); } catch (System.Exception) { return "Value"; } } }
        public static string ExportedSuccessfully { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ExportedSuccessfully")); } catch (System.Exception) { return "Exported successfully!"; } } }
        public static string ProblemImportingFromExcel { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ProblemImportingFromExcel")); } catch (System.Exception) { return "Problem importing from Excel."; } } }
        public static string ErrorWhileImportingSharedParameters { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ErrorWhileImportingSharedParameters")); } catch (System.Exception) { return "An error occurred while Importing the Shared Parameters file.\nSelect a proper file and try again."; } } }
        public static string FamilyTypeNCustomTypeNotSupported { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-FamilyTypeNCustomTypeNotSupported")); } catch (System.Exception) { return "FamilyType and Custom type parameters are not supported."; } } }
        public static string ExistingModifiedParameter { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ExistingModifiedParameter")); } catch (System.Exception) { return "Existing/Modified Parameter"; } } }
        public static string NewParameter { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-NewParameter")); } catch (System.Exception) { return "New Parameter"; } } }
        public static string DuplicatedFromAnotherOne { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DuplicatedFromAnotherOne")); } catch (System.Exception) { return "Duplicated from another one"; } } }
        public static string ToDelete { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ToDelete")); } catch (System.Exception) { return "To Delete"; } } }
        public static string ExistingParameter { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ExistingParameter")); } catch (System.Exception) { return "Existing Parameter"; } } }
        /// <summary>
        /// The key ends with an extra "-PermissionIssue" segment beyond the property name. The
        /// fallback's single slot sits right after a line break, so the value filled into {0}
        /// starts the second line; a translated entry must keep {0} for that value to appear.
        /// </summary>
        public static string DropdownListOfGroupsWillNotBeSavedPermissionIssue { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-DropdownListOfGroupsWillNotBeSaved-PermissionIssue")); } catch (System.Exception) { return "The dropdown list of groups will not be saved because you don't have access to\n{0}. Request your IT department to update your permissions to get this feature working properly."; } } }
        public static string ParameterCreationSuccess { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterCreationSuccess")); } catch (System.Exception) { return "Parameter created successfully."; } } }
        public static string ParameterCreationFailed { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterCreationFailed")); } catch (System.Exception) { return "The parameter failed to create because it already exists."; } } }
        /// <summary>
        /// The bracketed prefix is part of the returned text itself, so any caller that shows this
        /// string shows the brackets too.
        /// </summary>
        public static string ParameterDescriptionLimitation { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterDescriptionLimitation")); } catch (System.Exception) { return "[API Limitation] Cannot read values."; } } }
        /// <summary>
        /// The \" escapes put literal double quotes around the field label inside the returned
        /// text. A translated entry chooses its own quoting, since nothing here adds quotes to a
        /// successful read.
        /// </summary>
        public static string ParameterTypeMissing { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterTypeMissing")); } catch (System.Exception) { return "\"Type Of Parameter\" can't be empty."; } } }
        public static string ParameterGroupUnderMissing { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterGroupUnderMissing")); } catch (System.Exception) { return "\"Group Under\" can't be empty"; } } }
        public static string ParameterFamilyTypeError { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterFamilyTypeError")); } catch (System.Exception) { return "ParaManager doesn't support creation of parameter type of Family Type."; } } }
        /// <summary>
        /// The single slot sits inside literal quotes. Filled with Other, the fallback reads Please
        /// change Group Under "Other" as it can't be used to create new parameters.
        /// </summary>
        public static string ParameterGroupUnderError { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterGroupUnderError")); } catch (System.Exception) { return "Please change Group Under \"{0}\" as it can't be used to create new parameters."; } } }
        public static string ParameterDeletionError { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterDeletionError")); } catch (System.Exception) { return "The parameter is built in parameter can't be deleted."; } } }
        public static string ParameterCreationFailedDuplicateDataType { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-ParameterCreationFailedDuplicateDataType")); } catch (System.Exception) { return "The parameter is already exist with different data type."; } } }
        public static string TempFilePathException { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-TempFilePathException")); } catch (System.Exception) { return "Unable to get stream, your temporary folder may be full, do you want to try deleting them and try again?"; } } }
        public static string PleaseSelectOneOrMoreCategory { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-PleaseSelectOneOrMoreCategory")); } catch (System.Exception) { return "Select one or more categories."; } } }
        public static string InValidExcelFileToImport { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-InValidExcelFileToImport")); } catch (System.Exception) { return "Excel file is not valid, please Export first to generate a valid Excel template."; } } }
        /// <summary>
        /// The slot again sits inside escaped quotes. Filled with Doors, the fallback reads No
        /// "Doors" family is loaded in the project.
        /// </summary>
        public static string FamilyTypeCategoryNotFoundWarning { get { try { return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCulture(), "PM-FamilyTypeCategoryNotFoundWarning")); } catch (System.Exception) { return "No \"{0}\" family is loaded in the project."; } } }
        /// <summary>
        /// From here to the end of the class, every getter relies on TextResources.Get alone.
        /// Unlike the catch-all getters above, none of them can fall back to an English wording
        /// kept in this class.
        /// </summary>
        public static string ParameterIsCreateValueIsNotSet => TextResources.Get("PM-ParameterIsCreateValueIsNotSet");
        public static string ParameterName => TextResources.Get("PM-ParameterName");
        public static string Discipline => TextResources.Get("PM-Discipline");
        public static string TypeofParameter => TextResources.Get("PM-TypeofParameter");
        public static string GroupUnder => TextResources.Get("PM-GroupUnder");
        public static string InstanceType => TextResources.Get("PM-InstanceType");
        public static string Formula => TextResources.Get("PM-Formula");
        public static string FamilyShared => TextResources.Get("PM-FamilyShared");
        public static string FamilyType => TextResources.Get("PM-FamilyType");
        /// <summary>
        /// The three import texts below share one naming scheme for their keys. Each still reads
        /// its own entry, so adding a fourth needs its own getter and key.
        /// </summary>
        public static string ExcelImportWarning => TextResources.Get("PM-ExcelImportWarning");
        public static string ExcelImportDisciplineNotFound => TextResources.Get("PM-ExcelImportDisciplineNotFound");
        public static string ExcelImportDataTypeNotFound => TextResources.Get("PM-ExcelImportDataTypeNotFound");
        public static string ExcelImportGroupUnderNotFound => TextResources.Get("PM-ExcelImportGroupUnderNotFound");
        /// <summary>
        /// The property name and its key share the lowercase c in "categories". A rename to
        /// conventional casing must leave the key string as written to keep reading the same entry.
        /// </summary>
        public static string UnableToBindcategories => TextResources.Get("PM-UnableToBindcategories");
        /// <summary>
        /// This is the last getter of the class, and it follows the same single Get call with no
        /// fallback as the ones above it.
        /// </summary>
        public static string RemoveCategoryWarning => TextResources.Get("PM-RemoveCategoryWarning");
    }
}
