/*
 * Loads an image file that ships beside the add-in (a folder relative to the add-in's assembly) as
 * a WPF Image for a menu or button; a file that is not there gives null, and a failure to read it
 * is logged and gives null.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.UI
{
    public static class ImageLoader
    {
        public static Image LoadImage(string fileName, string folder, ICustomLogger logger)
        {
            var path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ImageLoader).Assembly.Location) ?? string.Empty, folder, fileName));
            if (!File.Exists(path)) return null;
            try
            {
                return new Image { Source = new BitmapImage(new Uri(path)) };
            }
            catch (Exception ex)
            {
                logger?.Log(ex);
                return null;
            }
        }
    }
}
