/*
 * View-management progress: percent, current name and SheetGen update state.
 */
namespace AlneNex.One.SheetGen.Delegates;
public delegate void ManageViewsProgressHandler(int percent, string current_name, UpdateStates status);
