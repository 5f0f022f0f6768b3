/*
 * Static slots for the current spatial element, schedulable field, font family and container, plus
 * two element lists, all shared by every caller and null until assigned.
 */
namespace Support {
    internal sealed class SpatialElementCache
    {
        internal static AlneNex.RoomPro.Models.ModelSpatialElement Current;
    }
    internal sealed class SpatialElementCollection
    {
        /// <summary>
        /// Assigning a new collection to this field raises no change notification; only edits to
        /// the held collection do.
        /// </summary>
        internal static System.Collections.ObjectModel.ObservableCollection<AlneNex.One.SheetLink.Models.SpatialBaseElement> Items;
    }
    internal sealed class SchedulableFieldCache
    {
        internal static Autodesk.Revit.DB.SchedulableField Current;
    }
    internal sealed class FontFamilyCache
    {
        internal static System.Drawing.FontFamily Current;
    }
    internal sealed class ContainerCache
    {
        internal static AlneNex.One.Commons.Container.IoC Current;
    }
    internal sealed class SpatialElementList
    {
        internal static System.Collections.Generic.List<AlneNex.RoomPro.Models.ModelSpatialElement> Items;
    }
    /// <summary>
    /// The callout settings read when the project keeps none: the saved defaults until the
    /// settings window stores others.
    /// </summary>
    internal sealed class CalloutUserSettingsHolder
    {
        internal static AlneNex.RoomPro.Models.CalloutUserSettings Settings = new();
    }
}
