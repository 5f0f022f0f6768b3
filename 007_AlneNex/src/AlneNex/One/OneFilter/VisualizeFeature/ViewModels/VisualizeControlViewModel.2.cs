/*
 * The rest of VisualizeControlViewModel: the search that the row and category filters use.
 */
using System;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public partial class VisualizeControlViewModel
    {
        /// <summary>
        /// Whether the text holds the searched text, whatever the case.
        /// </summary>
        private static bool ContainsText(string text, string search) =>
            text != null && text.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;
    }
}
