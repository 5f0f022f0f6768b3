/*
 * Message keys passed through the filter tool's messaging, naming events between tabs and view
 * models: check changes on selections, filters and categories, ramp edits, saved selections,
 * parameter resets, and subscribing to or unsubscribing from document changes.
 */
namespace AlneNex.One.OneFilter.CommonLibrary.Messaging
{
    /// <summary>
    /// Values are implicit and follow declaration order, so adding a member anywhere except the end
    /// shifts the numbers of every member after it.
    /// </summary>
    public enum Context
    {
        ReportingService,
        VisualizeButtonClicked,
        ElementsPassedFromOtherTabToContains,
        ElementsPassedFromOtherTab,
        SelectionItemChecked,
        SelectionItemUnChecked,
        FilterItemChecked,
        FilterItemUnChecked,
        GlobalPreferencesChanged,
        NewRampCreated,
        RampEdited,
        RampDeleted,
        RampEdited_VisualizeVM,
        SelectionPassedFromSelectionsManager,
        FilterPassedFromSelectionsManager,
        SelectionCategoryChecked,
        SelectionCategoryUnchecked,
        FilterCategoryChecked,
        /// <summary>
        /// Spellings such as Unhecked are part of the member name; renaming one changes it for
        /// every sender and receiver that refers to it.
        /// </summary>
        FilterCategoryUnhecked,
        VisualizeAllCatsSelected,
        VisualizeAllCatsUnselected,
        VisualizeCategoryChecked,
        LevelsCategoryChecked,
        LevelsAllCategoryChecked,
        LevelsCategoryUnhecked,
        VisualizeCategoryUnhecked,
        EmptyCategories,
        InvalidSelectionItem,
        InvalidFilterItem,
        ClearParameters,
        UnsubscribeDocumentChanged,
        SubscribeDocumentChanged,
        CategoryRemoved,
        CategoryAdded,
        NewSavedSelectionCreated,
        NewRuleFilterCreated,
        SavedSelectionUpdated,
        SubscribeToNewSelectionNotifiers,
        ResetCategoriesElementOptionChanged,
        ResetParamsElementOptionChanged,
        ResetParamsFilter,
        SetSelectedParameter,
        ContainsButtonClicked
    }
}
