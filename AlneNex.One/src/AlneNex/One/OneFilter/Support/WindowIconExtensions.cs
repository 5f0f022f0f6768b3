/*
 * The filter window's icon (written from its caller): the AlneNex icon, the one the add-in ships
 * (the section box window shows it too).
 */
using System.Windows;
using System.Windows.Media.Imaging;
using AlneNex.One.SectionBox.UI;

namespace AlneNex.One.OneFilter
{
    internal static class WindowIconExtensions
    {
        internal static void SetWindowIconAccordingToVersion(this Window window) =>
            window.Icon = BitmapFrame.Create(SectionBox.Properties.Resources.AlneNex.ToBitmap().PngBitmapSourceStream());
    }
}
