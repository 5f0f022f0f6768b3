/*
 * The accent colour the colour tab's windows take (written from their callers): the user's
 * Windows accent colour.
 */
using System.Windows;
using System.Windows.Media;

namespace AlneNex.One.Commons.Constants
{
    public static class Preferences
    {
        public static Color GetAccentColor() => SystemParameters.WindowGlassColor;
    }
}
