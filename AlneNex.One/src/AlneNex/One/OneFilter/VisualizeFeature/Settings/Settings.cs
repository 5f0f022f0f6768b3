/*
 * The Visualize tab's stored settings (written from its caller, the filter window, which loads the
 * Visualize profile bar from them): the settings the tab's view model keeps, under their name.
 */
using AlneNex.One.OneFilter.VisualizeFeature.Models;

namespace AlneNex.One.OneFilter.VisualizeFeature.Settings
{
    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        public VisualizeTemplateInfo VisualizeControlViewModel { get; } = new VisualizeTemplateInfo { FilterName = nameof(VisualizeControlViewModel) };
    }
}
