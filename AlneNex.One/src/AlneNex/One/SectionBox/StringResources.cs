/*
 * Strongly typed access to the section box tool's texts in StringResources.resx.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.SectionBox
{
    internal static class StringResources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("AlneNex.One.SectionBox.StringResources", typeof(StringResources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string DuplicateViewTitleExist => ResourceManager.GetString("DuplicateViewTitleExist", Culture);
        internal static string EnterViewName => ResourceManager.GetString("EnterViewName", Culture);
        internal static string InvalidViewNameCharacters => ResourceManager.GetString("InvalidViewNameCharacters", Culture);
        internal static string ViewResetNoView => ResourceManager.GetString("ViewResetNoView", Culture);
    }
}
