/*
 * The colour tab's current settings (written from its callers in VisualizeControlViewModel): the
 * preferences the tab started from, the lightness range the random colours use, the view-fill flag
 * and the gradient's default ramp. One shared set, so the next tab instance starts from it.
 */
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Utilities;

namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    public class VisualizeSettings
    {
        public static VisualizeSettings Current { get; } = new VisualizeSettings();

        public VisualizePreferences Preferences { get; set; } = VisualizeHelpers.GetPreferences();
        public double Saturation { get; set; }
        public double Lightness { get; set; }
        public bool ApplyViewFill { get; set; }
        public GradientSettings Gradient { get; } = new GradientSettings();

        public class GradientSettings
        {
            public ColorRamp DefaultColorRamp { get; set; }
        }
    }
}
