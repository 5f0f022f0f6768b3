/*
 * A bitmap as a PNG stream, positioned at its start, for WPF image sources such as a window's
 * icon (BitmapFrame.Create).
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace AlneNex.One.SectionBox.UI;

public static class BitmapExtensions
{
    public static Stream PngBitmapSourceStream(this Bitmap bitmap)
    {
        var stream = new MemoryStream();
        bitmap.Save(stream, ImageFormat.Png);
        stream.Position = 0;
        return stream;
    }
}
