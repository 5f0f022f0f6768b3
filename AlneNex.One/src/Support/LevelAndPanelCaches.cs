/*
 * Static slots for the current level, spatial model and panel, plus a profile list, all null until
 * some code assigns them.
 */
namespace Support {
    internal sealed class LevelCache2
    {
        internal static Autodesk.Revit.DB.Level Current;
    }
    internal sealed class SpatialModelCache
    {
        internal static AlneNex.One.SheetLink.ViewModels.SpatialModel Current;
    }
    internal sealed class PanelCache2
    {
        /// <summary>
        /// This is the Revit API Panel type, not a WPF panel.
        /// </summary>
        internal static Autodesk.Revit.DB.Panel Current;
    }
    internal sealed class ProfileInfoList
    {
        internal static System.Collections.Generic.List<AlneNex.One.ParaManager.Models.ProfileInfo> Items;
    }
}
