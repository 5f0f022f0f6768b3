// AdWindows stand-in (host program, Autodesk.Windows ribbon): the host's ribbon and main window.
using System;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        /// <summary>The ribbon; RevitAPIUI's UIControlledApplication adds its tabs and panels here as Revit does.</summary>
        public static RibbonControl Ribbon { get; } = new RibbonControl();
        /// <summary>The host's main window handle (none here).</summary>
        public static IntPtr ApplicationWindow { get; set; } = IntPtr.Zero;
    }
}
