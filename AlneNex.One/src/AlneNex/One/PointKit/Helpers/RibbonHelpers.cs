/*
 * Helpers of PointKit's own ribbon panel: the panel on a tab, made with the tab when they are
 * missing; the panel's colour for Revit's light (0) or dark theme; and a bitmap as the image
 * source a ribbon button shows.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;

namespace AlneNex.One.PointKit.Helpers
{
    internal static class RibbonTabHelper
    {
        /// <summary>
        /// The named panel of the tab; made when it is missing and createIfMissing is set, else
        /// null. Revit tells of an existing tab only by refusing to make it again.
        /// </summary>
        internal static RibbonPanel PanelLocation(UIControlledApplication application, string tabName, string panelName, bool createIfMissing)
        {
            try
            {
                application.CreateRibbonTab(tabName);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
            }

            var panel = application.GetRibbonPanels(tabName).FirstOrDefault(p => p.Name == panelName);
            return panel ?? (createIfMissing ? application.CreateRibbonPanel(tabName, panelName) : null);
        }
    }

    internal static class ThemeSwitcher
    {
        internal static void ChangeTheme(RibbonPanel panel, int themeIndex, string lightThemeColor, string darkThemeColor)
        {
            var ribbonPanel = Autodesk.Windows.ComponentManager.Ribbon.Tabs.SelectMany(t => t.Panels).FirstOrDefault(p => p.Source.Title == panel.Title);
            if (ribbonPanel == null) return;

            var color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(themeIndex == 0 ? lightThemeColor : darkThemeColor);
            ribbonPanel.CustomPanelBackground = new SolidColorBrush(color);
        }
    }

    internal static class BitmapExtensions
    {
        internal static BitmapSource ToBitmapSource(this Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
