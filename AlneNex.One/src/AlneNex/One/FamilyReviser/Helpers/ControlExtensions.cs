/*
 * The tabs' Loaded calls: the parent of a control in the element tree, and a dark title bar for
 * the window that hosts a control (the desktop window manager's immersive dark mode attribute).
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace AlneNex.One.FamilyReviser.Helpers
{
    internal static class ControlExtensions
    {
        private const int DwmwaUseImmersiveDarkMode = 20;

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute, ref int value, int size);

        internal static DependencyObject GetParentObject(this DependencyObject child)
            => LogicalTreeHelper.GetParent(child) ?? VisualTreeHelper.GetParent(child);

        internal static void ApplyDarkTitlebar(this DependencyObject element)
        {
            var window = Window.GetWindow(element);
            if (window == null) return;
            int useDarkMode = 1;
            DwmSetWindowAttribute(new WindowInteropHelper(window).Handle, DwmwaUseImmersiveDarkMode, ref useDarkMode, sizeof(int));
        }
    }
}
