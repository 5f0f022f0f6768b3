/*
 * What a plugin tells its windows about itself: name, version and icon, read by AlneNexWindow when
 * it loads.
 */
using System.Windows.Media;

namespace AlneNex.One.Commons.Interfaces
{
    public interface IWindow
    {
        string Name { get; }
        string GetVersion { get; }
        ImageSource Icon { get; }
    }
}
