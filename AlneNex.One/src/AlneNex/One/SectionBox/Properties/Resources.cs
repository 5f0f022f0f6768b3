/*
 * The section box tool's embedded resources: the icon its window shows (a blank placeholder, as
 * the tool ships no icon of its own).
 */
using System.Drawing;

namespace AlneNex.One.SectionBox.Properties
{
    internal static class Resources
    {
        internal static Icon AlneNex
        {
            get
            {
                using var stream = typeof(Resources).Assembly.GetManifestResourceStream("AlneNex.One.SectionBox.Properties.AlneNex.ico");
                return new Icon(stream);
            }
        }
    }
}
