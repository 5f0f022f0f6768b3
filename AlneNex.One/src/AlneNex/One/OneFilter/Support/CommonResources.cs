/*
 * The resources every AlneNex window shares (written from its caller, the filter window): the
 * shared window theme, merged into a window's own resources.
 */
using System.Windows;
using AlneNex.One.Commons.UIUtils.Theming;

namespace AlneNex.One.OneFilter
{
    internal static class CommonResources
    {
        internal static ResourceDictionary GetMergedDictionaryResource() => new WindowTheme();
    }
}
