/*
 * Gives a control the language of the current culture, so the numbers and lengths it shows follow
 * the user's language. One provider serves each data context.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

namespace AlneNex.RoomPro.UI
{
    public sealed class LanDictProvider
    {
        private static readonly ConditionalWeakTable<object, LanDictProvider> Providers = new();
        private static readonly LanDictProvider Shared = new();

        public static LanDictProvider GetInstance(object dataContext) =>
            dataContext == null ? Shared : Providers.GetValue(dataContext, _ => new LanDictProvider());

        public void UpdateLanCodeOnWindow(FrameworkElement element)
        {
            element.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
        }
    }
}
