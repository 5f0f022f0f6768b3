/*
 * Strongly typed access to PointKit's ribbon texts in Resources.resx and to its button images,
 * which are the add-in's blank placeholder images (16 and 32 pixels) until the tool ships icons.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AlneNex.One.PointKit
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("AlneNex.One.PointKit.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string ExportCommand => ResourceManager.GetString("ExportCommand", Culture);
        internal static string ExportToolTip => ResourceManager.GetString("ExportToolTip", Culture);
        internal static string impoort1 => ResourceManager.GetString("impoort1", Culture);
        internal static string ImportPts => ResourceManager.GetString("ImportPts", Culture);
        internal static string redofinal => ResourceManager.GetString("redofinal", Culture);
        internal static string RedoToolTip => ResourceManager.GetString("RedoToolTip", Culture);
        internal static string Reset => ResourceManager.GetString("Reset", Culture);
        internal static string ResetToolTip => ResourceManager.GetString("ResetToolTip", Culture);
        internal static string SelectBetweenLevelsToolTip => ResourceManager.GetString("SelectBetweenLevelsToolTip", Culture);
        internal static string selectBtwnPts => ResourceManager.GetString("selectBtwnPts", Culture);
        internal static string SelectPointsToolTip => ResourceManager.GetString("SelectPointsToolTip", Culture);
        internal static string selectPts => ResourceManager.GetString("selectPts", Culture);
        internal static string ShowHideToolTip => ResourceManager.GetString("ShowHideToolTip", Culture);
        internal static string Undofinal => ResourceManager.GetString("Undofinal", Culture);
        internal static string UndoToolTip => ResourceManager.GetString("UndoToolTip", Culture);
        internal static string visivility => ResourceManager.GetString("visivility", Culture);

        internal static Bitmap ExportImage => Placeholder(16);
        internal static Bitmap ExportLargeImage => Placeholder(32);
        internal static Bitmap ImportImage => Placeholder(16);
        internal static Bitmap ImportLargeImage => Placeholder(32);
        internal static Bitmap redcolor1 => Placeholder(32);
        internal static Bitmap RedoImage => Placeholder(16);
        internal static Bitmap RedoLargeImage => Placeholder(32);
        internal static Bitmap ResetImage => Placeholder(16);
        internal static Bitmap ResetLargeImage => Placeholder(32);
        internal static Bitmap SelectBetweenLevelsImage => Placeholder(16);
        internal static Bitmap SelectBetweenLevelsLargeImage => Placeholder(32);
        internal static Bitmap ShowHideImage => Placeholder(16);
        internal static Bitmap ShowHideLargeImage => Placeholder(32);
        internal static Bitmap smallimsaveselection => Placeholder(16);
        internal static Bitmap UndoImage => Placeholder(16);
        internal static Bitmap UndoLargeImage => Placeholder(32);

        /// <summary>
        /// A copy of the placeholder image, so the image does not hold the resource stream.
        /// </summary>
        private static Bitmap Placeholder(int size)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("AlneNex.One.Commons.Core.Resources.Placeholder" + size + ".png"))
            using (var image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
