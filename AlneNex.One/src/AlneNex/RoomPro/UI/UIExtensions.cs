/*
 * Visual-tree and window-size helpers of the room views windows.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace AlneNex.One.Commons.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>The direct children of an element in the visual tree.</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject parent)
        {
            if (parent is not Visual && parent is not System.Windows.Media.Media3D.Visual3D) yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                yield return VisualTreeHelper.GetChild(parent, i);
        }
    }
}

namespace AlneNex.One.Commons.Utilities
{
    public static class WindowSizeExtensions
    {
        /// <summary>The height the window's content asks for at its width, at most the given screen height.</summary>
        public static double PreferredHeight(this Window window, double screenHeight)
        {
            window.Measure(new Size(window.ActualWidth > 0 ? window.ActualWidth : window.Width, double.PositiveInfinity));
            return Math.Min(window.DesiredSize.Height, screenHeight);
        }
    }
}
