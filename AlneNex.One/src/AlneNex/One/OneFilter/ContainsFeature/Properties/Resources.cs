/*
 * Strongly typed access to the contains tab's texts in Resources.resx.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.OneFilter.ContainsFeature.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("AlneNex.One.OneFilter.ContainsFeature.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string Loading => ResourceManager.GetString("Loading", Culture);
        internal static string TaskTitle => ResourceManager.GetString("TaskTitle", Culture);
        internal static string OwnerEWT => ResourceManager.GetString("OwnerEWT", Culture);
        internal static string ElemTrgEWT => ResourceManager.GetString("ElemTrgEWT", Culture);
        internal static string ScheduleKeyValueParam => ResourceManager.GetString("ScheduleKeyValueParam", Culture);
    }
}
