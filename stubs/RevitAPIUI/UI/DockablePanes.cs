// Revit API stand-in (host program): the ids of Revit's built-in panes.
using System;

namespace Autodesk.Revit.UI
{
    public static class DockablePanes
    {
        public static class BuiltInDockablePanes
        {
            public static DockablePaneId ProjectBrowser => new DockablePaneId(new Guid("B68FC5C6-2D56-4F5F-9F13-A2B4C3D6E5F1"));
            public static DockablePaneId PropertiesPalette => new DockablePaneId(new Guid("A1B2C3D4-0000-4E5F-9A8B-1C2D3E4F5A6B"));
        }
    }
}
