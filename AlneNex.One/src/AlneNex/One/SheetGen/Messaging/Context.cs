/*
 * SheetGen message keys numbered by declaration order; paired names such as BuildColumns and
 * BuildColumnsVM are separate keys.
 */
namespace AlneNex.One.SheetGen.Messaging;

public enum Context
{
    RefreshRevisions,
    SpBooleanAdded,
    RefreshViews,
    RefreshSheets,
    ProfileLoaded,
    ProfileLoadedVM,
    BuildColumns,
    UpdateOtherTabs,
    PreserveToggleButtonState,
    ReportingService,
    BuildColumnsVM,
    ViewDeleted
}
